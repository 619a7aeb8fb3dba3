/*
 * Keeps one Npgsql connection for the whole life of the object. Open does nothing when the
 * connection is already open. Each execute call builds a new command on that connection, so Open
 * must be called first.
 */
using System.Data;
using Npgsql;

namespace PRITATO.KaiFaPingTai.Base
{
	/// <summary>
	/// 一个数据库连接上的打开、关闭与执行
	/// </summary>
	public class CDataAccessManage
	{
		private NpgsqlConnection _conn = null;

		public CDataAccessManage(string asConnectionString)
		{
			_conn = new NpgsqlConnection(asConnectionString);
		}

		public void Open()
		{
			if (_conn.State != ConnectionState.Open)
			{
				_conn.Open();
			}
		}

		public void Close()
		{
			_conn.Close();
		}

		public IDataReader ExecuteReader(string asSQL)
		{
			return new NpgsqlCommand(asSQL, _conn).ExecuteReader();
		}

		public int ExecuteNonQuery(string asSQL)
		{
			return new NpgsqlCommand(asSQL, _conn).ExecuteNonQuery();
		}
	}
}
