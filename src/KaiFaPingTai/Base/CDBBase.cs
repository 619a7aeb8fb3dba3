/*
 * Looks up a connection string by name in the calling program's configuration and gives it to one
 * CDataAccessManage. GetMaxHangBiaoShi opens that connection and leaves it open; Clear closes it
 * and drops it.
 */
using System;
using System.Configuration;
using System.Data;

namespace PRITATO.KaiFaPingTai.Base
{
	/// <summary>
	/// 平台的数据库访问，服务器标识即调用程序配置中连接字符串的名称
	/// </summary>
	public class CDBBase
	{
		private CDataAccessManage _DataAccessManage = null;

		public CDBBase(string asFuWuQiBiaoShi)
		{
			_DataAccessManage = new CDataAccessManage(ConfigurationManager.ConnectionStrings[asFuWuQiBiaoShi].ConnectionString);
		}

		public CDataAccessManage DataAccessManage
		{
			get
			{
				return _DataAccessManage;
			}
		}

		/// <summary>
		/// 表的新行标识：最大行标识加一，空表为1
		/// </summary>
		public long GetMaxHangBiaoShi(string asBiaoMingCheng)
		{
			_DataAccessManage.Open();
			// coalesce turns the null max of an empty table into 0, so the first value is 1; a
			// table whose highest HangBiaoShi is 41 gives 42.
			IDataReader ldr = _DataAccessManage.ExecuteReader("select coalesce(max(HangBiaoShi),0)+1 from " + asBiaoMingCheng);
			ldr.Read();
			long lngHangBiaoShi = Convert.ToInt64(ldr[0]);
			ldr.Close();
			return lngHangBiaoShi;
		}

		public void Clear()
		{
			if (_DataAccessManage != null)
			{
				_DataAccessManage.Close();
			}
			_DataAccessManage = null;
		}
	}
}
