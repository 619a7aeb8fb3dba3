/*
 * Wraps an OrderedDictionary so objects can be read by string key or by position in the order they
 * were added. Removing an entry moves every later entry down one position.
 */
using System;
using System.Collections.Specialized;

namespace PRITATO.Command.Collection
{
	/// <summary>
	/// 对象最基本的集合：按键或按序号取得，保持加入的次序
	/// </summary>
	[Serializable]
	public class Cols
	{
		private OrderedDictionary _items = new OrderedDictionary();

		public int Count
		{
			get
			{
				return _items.Count;
			}
		}

		/// <summary>
		/// 加入对象，键已存在时抛出异常
		/// </summary>
		public void Add(string key, object item)
		{
			_items.Add(key, item);
		}

		public object Item(int index)
		{
			return _items[index];
		}

		/// <summary>
		/// A key that is not present gives null here; an index outside the range throws.
		/// </summary>
		public object Item(string key)
		{
			return _items[key];
		}

		public void Remove(string key)
		{
			_items.Remove(key);
		}

		public void Remove(int index)
		{
			_items.RemoveAt(index);
		}

		public void Clear()
		{
			_items.Clear();
		}
	}
}
