/*
 * Loads flow dynamic-library records from a database into a keyed collection and wraps a basic
 * Cols store with typed lookup, add and remove calls. Call Init with a server identifier and an
 * association identifier to fill it. Init returns an empty string on success and the exception
 * message on failure; the lookup, add and remove wrappers swallow exceptions instead of reporting
 * them.
 */
using System;
using System.Data;

using PRITATO.Command.Collection;
using PRITATO.KaiFaPingTai.Base;

namespace PRITATO.GongZuoLiu.FlowDynamicDll
{
	/// <summary>
	/// 流程动态库的对象集合
	/// </summary>
	public class P_LiuChengDongTaiKu_Cols
	{
		/// <summary>
		/// Holds every loaded item; Init keys each one by the text of its BiaoShi.
		/// </summary>
		private PRITATO.Command.Collection.Cols _cols = null;		//对象最基本的集合

		public P_LiuChengDongTaiKu_Cols()
		{
			_cols = new PRITATO.Command.Collection.Cols();
		}

		#region 对象集合的相关属性
		public int Count
		{
			get
			{
				return _cols.Count;
			}
		}
		#endregion

		#region 对象集合的相关操作
		/// <summary>
		/// Returns null whenever the lookup or the cast throws, so a null result can mean a bad
		/// index or an item of another type.
		/// </summary>
		public P_LiuChengDongTaiKu Item(int index)
		{
			try
			{
				return (P_LiuChengDongTaiKu)_cols.Item(index);
			}
			catch
			{
				return null;
			}
		}

		public P_LiuChengDongTaiKu Item(string key)
		{
			try
			{
				return (P_LiuChengDongTaiKu)_cols.Item(key);
			}
			catch
			{
				return null;
			}
		}

		public void Clear()
		{
			_cols.Clear();
		}

		/// <summary>
		/// Any exception from the underlying add is discarded, so callers cannot tell whether the
		/// item was stored.
		/// </summary>
		public void Add(string key,P_LiuChengDongTaiKu item)
		{
			try
			{
				_cols.Add(key,item);
			}
			catch
			{
			}
		}

		public void Remove(string key)
		{
			try
			{
				_cols.Remove(key);
			}
			catch
			{
			}
		}

		public void Remove(int index)
		{
			try
			{
				_cols.Remove(index);
			}
			catch
			{
			}
		}
		#endregion

		#region 初始化
		/// <summary>
		/// 初始化对象
		/// </summary>
		/// <param name="asFuWuQiBiaoShi">CPCNS服务器的标识</param>
		/// <param name="alGuanLianBiaoShi">流程的动态库的关联标识</param>
		/// <returns></returns>
		public string Init(string asFuWuQiBiaoShi,long alGuanLianBiaoShi)
		{
			try
			{
				string lsSQL = "";
				// With -1 only rows whose GuanLianBiaoShi is -1 are selected; otherwise, for
				// example with 5, the query ends "Where GuanLianBiaoShi=5 Or GuanLianBiaoShi=-1",
				// so -1 rows are also included.
				if(alGuanLianBiaoShi==-1)
				{
					lsSQL = "select HangBiaoShi,BiaoShi,KuangJiaKuBiaoZhi,GuanLianBiaoShi,JiLuLeiXing,MiaoShu,JianCheng,BanBenHao,BeiYongZi,BeiYongZiFu from P_LiuChengDongTaiKu";
					lsSQL = lsSQL + " Where GuanLianBiaoShi="+alGuanLianBiaoShi;
				}
				else
				{
					lsSQL = "select HangBiaoShi,BiaoShi,KuangJiaKuBiaoZhi,GuanLianBiaoShi,JiLuLeiXing,MiaoShu,JianCheng,BanBenHao,BeiYongZi,BeiYongZiFu from P_LiuChengDongTaiKu";
					lsSQL = lsSQL + " Where GuanLianBiaoShi="+alGuanLianBiaoShi+" Or GuanLianBiaoShi=-1";
				}

				CDBBase loDB = new CDBBase(asFuWuQiBiaoShi);
				loDB.DataAccessManage.Open();
				IDataReader ldar = loDB.DataAccessManage.ExecuteReader(lsSQL);

				while(ldar.Read())
				{
					P_LiuChengDongTaiKu loTemp = new P_LiuChengDongTaiKu(asFuWuQiBiaoShi);
					loTemp.Init();

					// A database null turns into an empty string here, so that column is skipped
					// and the property keeps the value set by loTemp.Init().
					if(ldar["HangBiaoShi"].ToString()!="")
					{
						loTemp.HangBiaoShi = Convert.ToInt64(ldar["HangBiaoShi"].ToString());
					}
					if(ldar["BiaoShi"].ToString()!="")
					{
						loTemp.BiaoShi = Convert.ToInt64(ldar["BiaoShi"].ToString());
					}
					if(ldar["KuangJiaKuBiaoZhi"].ToString()!="")
					{
						loTemp.KuangJiaKuBiaoZhi = Convert.ToInt64(ldar["KuangJiaKuBiaoZhi"].ToString());
					}
					if(ldar["GuanLianBiaoShi"].ToString()!="")
					{
						loTemp.GuanLianBiaoShi = Convert.ToInt64(ldar["GuanLianBiaoShi"].ToString());
					}
					if(ldar["JiLuLeiXing"].ToString()!="")
					{
						loTemp.JiLuLeiXing = Convert.ToInt64(ldar["JiLuLeiXing"].ToString());
					}
					if(ldar["MiaoShu"].ToString()!="")
					{
						loTemp.MiaoShu = ldar["MiaoShu"].ToString();
					}
					if(ldar["JianCheng"].ToString()!="")
					{
						loTemp.JianCheng = ldar["JianCheng"].ToString();
					}
					if(ldar["BanBenHao"].ToString()!="")
					{
						loTemp.BanBenHao = Convert.ToInt64(ldar["BanBenHao"].ToString());
					}
					if(ldar["BeiYongZi"].ToString()!="")
					{
						loTemp.BeiYongZi = Convert.ToInt64(ldar["BeiYongZi"].ToString());
					}
					if(ldar["BeiYongZiFu"].ToString()!="")
					{
						loTemp.BeiYongZiFu = ldar["BeiYongZiFu"].ToString();
					}

					// Calls _cols.Add directly rather than the swallowing wrapper, so an exception
					// here reaches the catch below.
					_cols.Add(loTemp.BiaoShi.ToString(),loTemp);					
				}
				ldar = null;
				loDB.DataAccessManage.Close();
				loDB.Clear();
				loDB = null;

				return "";
			}
			catch(Exception err)
			{
				// Discards everything loaded so far, including items present before Init was
				// called.
				_cols.Clear();
				return err.Message;
			}
		}
		#endregion
	}
}
