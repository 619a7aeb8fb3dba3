/*
 * Maps one row of the P_LiuChengDongTaiKu table onto fields and reads, inserts, updates and
 * deletes that row with SQL text built by string concatenation. Init sets every long field to -1
 * and every string to "", and these act as "unset" markers: OpenData keeps them for empty columns,
 * UpdateSQL leaves them out of the SET list, InsertSQL drops empty strings, and a row id of -1
 * makes InsertSQL fetch a new id first. Each data method opens its own CDBBase built from the
 * server identifier given to the constructor. Most methods report success as "" and failure as the
 * exception message.
 */
using System;
namespace PRITATO.GongZuoLiu.FlowDynamicDll
{


	public class P_LiuChengDongTaiKu 
	{
		private long lngHangBiaoShi;
		private long lngBiaoShi;
		private long lngKuangJiaKuBiaoZhi;
		private long lngGuanLianBiaoShi;
		private long lngJiLuLeiXing;
		private string strMiaoShu;
		private string strJianCheng;
		private long lngBanBenHao;
		private long lngBeiYongZi;
		private string strBeiYongZiFu;
        /// <summary>
        /// Server identifier handed to every CDBBase this class creates; it selects which database
        /// the statements run against.
        /// </summary>
        private string FuWuQiBiaoShi = "";
		/// <summary>
		/// Table name spliced into every statement, so the column names below must match this
		/// table.
		/// </summary>
		private string BiaoMingCheng = "P_LiuChengDongTaiKu";

        public P_LiuChengDongTaiKu(string asFuWuQiBiaoShi)
        {
            FuWuQiBiaoShi = asFuWuQiBiaoShi;
        }
		/// <summary>
		/// 行标识／主键，自动
		/// </summary>
		public long HangBiaoShi
		{
			set
			{
				lngHangBiaoShi = value;
			}
			get
			{
				return lngHangBiaoShi;
			}
		}
		/// <summary>
		/// 用于注册时唯一性
		/// </summary>
		public long BiaoShi
		{
			set
			{
				lngBiaoShi = value;
			}
			get
			{
				return lngBiaoShi;
			}
		}
		/// <summary>
		/// 框架库类型：软件开发平台、公式库、组态工具
		/// </summary>
		public long KuangJiaKuBiaoZhi
		{
			set
			{
				lngKuangJiaKuBiaoZhi = value;
			}
			get
			{
				return lngKuangJiaKuBiaoZhi;
			}
		}
		/// <summary>
		/// 指向：OAAdmin、P_AddrBook
		/// </summary>
		public long GuanLianBiaoShi
		{
			set
			{
				lngGuanLianBiaoShi = value;
			}
			get
			{
				return lngGuanLianBiaoShi;
			}
		}
		/// <summary>
		/// 0:系统级，1项目级库，2功能库
		/// </summary>
		public long JiLuLeiXing
		{
			set
			{
				lngJiLuLeiXing = value;
			}
			get
			{
				return lngJiLuLeiXing;
			}
		}
		public string MiaoShu
		{
			set
			{
				strMiaoShu = value;
			}
			get
			{
				return strMiaoShu;
			}
		}
		public string JianCheng
		{
			set
			{
				strJianCheng = value;
			}
			get
			{
				return strJianCheng;
			}
		}
		public long BanBenHao
		{
			set
			{
				lngBanBenHao = value;
			}
			get
			{
				return lngBanBenHao;
			}
		}
		public long BeiYongZi
		{
			set
			{
				lngBeiYongZi = value;
			}
			get
			{
				return lngBeiYongZi;
			}
		}
		public string BeiYongZiFu
		{
			set
			{
				strBeiYongZiFu = value;
			}
			get
			{
				return strBeiYongZiFu;
			}
		}

		/// <summary>
		/// Resets all fields to the unset markers (-1 for numbers, "" for text) that OpenData,
		/// InsertSQL and UpdateSQL test against.
		/// </summary>
		public void Init()
		{
			lngHangBiaoShi = -1;
			lngBiaoShi = -1;
			lngKuangJiaKuBiaoZhi = -1;
			lngGuanLianBiaoShi = -1;
			lngJiLuLeiXing = -1;
			strMiaoShu = "";
			strJianCheng = "";
			lngBanBenHao = -1;
			lngBeiYongZi = -1;
			strBeiYongZiFu = "";
		}

		/// <summary>
		/// Turns an id string into a numeric SQL literal, so only digits and a sign reach the
		/// statement: "12" gives "12", while "abc", "" or null give "NULL". A WHERE
		/// HangBiaoShi=NULL clause matches no row.
		/// </summary>
		private static string SqlId(string asValue)
		{
			long lValue;
			if (long.TryParse(asValue, out lValue))
			{
				return lValue.ToString();
			}
			return "NULL";
		}

		/// <summary>
		/// Escapes text for a single-quoted SQL literal by doubling each quote, so "O'Neil" becomes
		/// "O''Neil"; null becomes "".
		/// </summary>
		private static string SqlText(string asValue)
		{
			if (asValue == null)
			{
				return "";
			}
			return asValue.Replace("'", "''");
		}


		/// <summary>
		/// Loads the row whose HangBiaoShi equals the argument. Init runs first so that any column
		/// read as empty keeps its unset marker. If no row matches, all fields stay unset and "" is
		/// still returned.
		/// </summary>
		public string OpenData(string HangBiaoShi)
		{
			try
			{
                string sqlTemp="";

                Init();
                sqlTemp="select HangBiaoShi,BiaoShi,KuangJiaKuBiaoZhi,GuanLianBiaoShi,JiLuLeiXing,MiaoShu,JianCheng,BanBenHao,BeiYongZi,BeiYongZiFu from " + BiaoMingCheng +" Where HangBiaoShi="+SqlId(HangBiaoShi);
                PRITATO.KaiFaPingTai.Base.CDBBase ldb = new PRITATO.KaiFaPingTai.Base.CDBBase(FuWuQiBiaoShi);
                ldb.DataAccessManage.Open();
                System.Data.IDataReader dr = ldb.DataAccessManage.ExecuteReader(sqlTemp);

                // Every returned row overwrites the fields, so if more than one row matched, the
                // last one read wins.
                while (dr.Read())
                {
                    // A DBNull column gives "" from ToString, so this test keeps the marker from
                    // Init for null columns instead of failing in Convert.ToInt64.
                    if (dr["HangBiaoShi"].ToString() != null && dr["HangBiaoShi"].ToString() != "")
                    {
                        lngHangBiaoShi = Convert.ToInt64(dr["HangBiaoShi"].ToString());
                    }
                    if (dr["BiaoShi"].ToString() != null && dr["BiaoShi"].ToString() != "")
                    {
                        lngBiaoShi = Convert.ToInt64(dr["BiaoShi"].ToString());
                    }
                    if (dr["KuangJiaKuBiaoZhi"].ToString() != null && dr["KuangJiaKuBiaoZhi"].ToString() != "")
                    {
                        lngKuangJiaKuBiaoZhi = Convert.ToInt64(dr["KuangJiaKuBiaoZhi"].ToString());
                    }
                    if (dr["GuanLianBiaoShi"].ToString() != null && dr["GuanLianBiaoShi"].ToString() != "")
                    {
                        lngGuanLianBiaoShi = Convert.ToInt64(dr["GuanLianBiaoShi"].ToString());
                    }
                    if (dr["JiLuLeiXing"].ToString() != null && dr["JiLuLeiXing"].ToString() != "")
                    {
                        lngJiLuLeiXing = Convert.ToInt64(dr["JiLuLeiXing"].ToString());
                    }
                    if (dr["MiaoShu"].ToString() != null && dr["MiaoShu"].ToString() != "")
                    {
                        strMiaoShu = dr["MiaoShu"].ToString();
                    }
                    if (dr["JianCheng"].ToString() != null && dr["JianCheng"].ToString() != "")
                    {
                        strJianCheng = dr["JianCheng"].ToString();
                    }
                    if (dr["BanBenHao"].ToString() != null && dr["BanBenHao"].ToString() != "")
                    {
                        lngBanBenHao = Convert.ToInt64(dr["BanBenHao"].ToString());
                    }
                    if (dr["BeiYongZi"].ToString() != null && dr["BeiYongZi"].ToString() != "")
                    {
                        lngBeiYongZi = Convert.ToInt64(dr["BeiYongZi"].ToString());
                    }
                    if (dr["BeiYongZiFu"].ToString() != null && dr["BeiYongZiFu"].ToString() != "")
                    {
                        strBeiYongZiFu = dr["BeiYongZiFu"].ToString();
                    }
                }
                dr = null;
                ldb.DataAccessManage.Close();
                ldb.Clear();
                ldb = null;
			    return "";
			}
			catch (Exception e)
			{
				return e.Message;
			}

		}


		/// <summary>
		/// Builds the statement with InsertSQL, which may assign a new HangBiaoShi, and then runs
		/// it on a fresh connection. Returns "" or the exception message.
		/// </summary>
		public string InsertData()
		{
			try
			{
				string strSQL=InsertSQL();
                
                PRITATO.KaiFaPingTai.Base.CDBBase ldb = new PRITATO.KaiFaPingTai.Base.CDBBase(FuWuQiBiaoShi);
                ldb.DataAccessManage.Open();
                ldb.DataAccessManage.ExecuteNonQuery(strSQL);
                ldb.DataAccessManage.Close();
                ldb.Clear();
                ldb = null;

                return "";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Builds the INSERT text from the current fields. Numeric columns are always listed, even
		/// when they still hold -1, while empty or null text columns are left out. For example,
		/// with id 7, all other numbers -1 and only JianCheng set to "a.dll", it gives " Insert
		/// into P_LiuChengDongTaiKu
		/// (HangBiaoShi,BiaoShi,KuangJiaKuBiaoZhi,GuanLianBiaoShi,JiLuLeiXing,JianCheng,BanBenHao,BeiYongZi)
		/// values(7,-1,-1,-1,-1,'a.dll',-1,-1)".
		/// </summary>
		public virtual string InsertSQL()
		{
			string strField="";
			string strValue="";
			string strTemp="";

			//获得标识符
			PRITATO.KaiFaPingTai.Base.CDBBase ldb;
			
			//获得新行编号
			if(lngHangBiaoShi == -1)
			{
                // An unset id is replaced by the value CDBBase.GetMaxHangBiaoShi returns for this
                // table, and it is stored in the field, so a later UpdateSQL or DeleteSQL targets
                // the same row.
                ldb = new PRITATO.KaiFaPingTai.Base.CDBBase(FuWuQiBiaoShi);
				lngHangBiaoShi=ldb.GetMaxHangBiaoShi(BiaoMingCheng)  ;
				ldb.DataAccessManage.Close();
                ldb.Clear();
                ldb = null;
			}


			// strTemp is "" before the first column and "," after it, so the lists get separators
			// only between items; every later block that adds a column must set it to ",".
			strField = strField+ strTemp+ "HangBiaoShi";
			strValue = strValue+ strTemp+ lngHangBiaoShi.ToString();
			strTemp = ",";
			strField = strField+ strTemp+ "BiaoShi";
			strValue = strValue+ strTemp+ lngBiaoShi.ToString();
			strTemp = ",";
			strField = strField+ strTemp+ "KuangJiaKuBiaoZhi";
			strValue = strValue+ strTemp+ lngKuangJiaKuBiaoZhi.ToString();
			strTemp = ",";
			strField = strField+ strTemp+ "GuanLianBiaoShi";
			strValue = strValue+ strTemp+ lngGuanLianBiaoShi.ToString();
			strTemp = ",";
			strField = strField+ strTemp+ "JiLuLeiXing";
			strValue = strValue+ strTemp+ lngJiLuLeiXing.ToString();
			strTemp = ",";
			// Optional text columns are added only when they hold text, so the field and value
			// lists stay the same length and in the same order.
			if(strMiaoShu != "" && strMiaoShu != null)
			{
				strField = strField+ strTemp+ "MiaoShu";
				strValue = strValue+ strTemp+ "'" +SqlText(strMiaoShu) +"'";
				strTemp = ",";
			}
			if(strJianCheng != "" && strJianCheng != null)
			{
				strField = strField+ strTemp+ "JianCheng";
				strValue = strValue+ strTemp+ "'" +SqlText(strJianCheng) +"'";
				strTemp = ",";
			}
			strField = strField+ strTemp+ "BanBenHao";
			strValue = strValue+ strTemp+ lngBanBenHao.ToString();
			strTemp = ",";
			strField = strField+ strTemp+ "BeiYongZi";
			strValue = strValue+ strTemp+ lngBeiYongZi.ToString();
			strTemp = ",";
			if(strBeiYongZiFu != "" && strBeiYongZiFu != null)
			{
				strField = strField+ strTemp+ "BeiYongZiFu";
				strValue = strValue+ strTemp+ "'" +SqlText(strBeiYongZiFu) +"'";
				strTemp = ",";
			}
			// The column list and the value list are joined here; they line up because each block
			// appends to both at once.
			string strSql = " Insert into " + BiaoMingCheng + " (" + strField + ")";
			strSql +=  " values(" + strValue + ")";
			return strSql;

		}
		
		/// <summary>
		/// Runs the same DELETE that DeleteSQL returns. Any exception is swallowed, so the caller
		/// gets no sign of failure.
		/// </summary>
		public void DeleteData(string asHangBiaoShi)
		{
			try
			{
				string strSQL="delete from " + BiaoMingCheng + " where HangBiaoShi = "+SqlId(asHangBiaoShi);

                PRITATO.KaiFaPingTai.Base.CDBBase ldb = new PRITATO.KaiFaPingTai.Base.CDBBase(FuWuQiBiaoShi);
                ldb.DataAccessManage.Open();
                ldb.DataAccessManage.ExecuteNonQuery(strSQL);
                ldb.DataAccessManage.Close();
                ldb.Clear();
                ldb = null;
		    }
			catch{}
		}

		/// <summary>
		/// Returns the DELETE text without running it, for callers that run the statement
		/// themselves.
		/// </summary>
		public string DeleteSQL(string asHangBiaoShi)
		{
			return " Delete From "+BiaoMingCheng + " Where HangBiaoShi="+SqlId(asHangBiaoShi);
		}

		/// <summary>
		/// Runs the statement from UpdateSQL on a fresh connection and returns "" or the exception
		/// message; the row is chosen by the HangBiaoShi field.
		/// </summary>
		public string UpdateData(string BiaoShi)
		{
			try
			{
				string SQL=UpdateSQL();

                PRITATO.KaiFaPingTai.Base.CDBBase ldb = new PRITATO.KaiFaPingTai.Base.CDBBase(FuWuQiBiaoShi);
                ldb.DataAccessManage.Open();
                ldb.DataAccessManage.ExecuteNonQuery(SQL);
                ldb.DataAccessManage.Close();
                    
 
				return "";
			}
			catch(Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Builds an UPDATE that sets only fields that differ from their unset markers, keyed on
		/// the current HangBiaoShi. For example, after Init with HangBiaoShi=5 and MiaoShu="x", it
		/// gives " update P_LiuChengDongTaiKu  set HangBiaoShi=5,MiaoShu='x' Where HangBiaoShi=5".
		/// </summary>
		public string UpdateSQL()
		{
			string strTemp="";
			string lSQL=" update "+ BiaoMingCheng +"  set " ;

			// A field that really needs to be stored as -1 cannot be written here, because -1
			// means unset and the column is skipped.
			if(lngHangBiaoShi != -1)
			{
				lSQL = lSQL+ strTemp+ "HangBiaoShi";
				lSQL = lSQL+ "=" +lngHangBiaoShi;
				strTemp = ",";
			}
			if(lngBiaoShi != -1)
			{
				lSQL = lSQL+ strTemp+ "BiaoShi";
				lSQL = lSQL+ "=" +lngBiaoShi;
				strTemp = ",";
			}
			if(lngKuangJiaKuBiaoZhi != -1)
			{
				lSQL = lSQL+ strTemp+ "KuangJiaKuBiaoZhi";
				lSQL = lSQL+ "=" +lngKuangJiaKuBiaoZhi;
				strTemp = ",";
			}
			if(lngGuanLianBiaoShi != -1)
			{
				lSQL = lSQL+ strTemp+ "GuanLianBiaoShi";
				lSQL = lSQL+ "=" +lngGuanLianBiaoShi;
				strTemp = ",";
			}
			if(lngJiLuLeiXing != -1)
			{
				lSQL = lSQL+ strTemp+ "JiLuLeiXing";
				lSQL = lSQL+ "=" +lngJiLuLeiXing;
				strTemp = ",";
			}
			// A null string passes this test and is written as '' because SqlText maps null to "".
			if(strMiaoShu!="")
			{
				lSQL = lSQL+ strTemp+ "MiaoShu";
				lSQL = lSQL+ "='" +SqlText(strMiaoShu)+"'";
				strTemp = ",";
			}
			if(strJianCheng!="")
			{
				lSQL = lSQL+ strTemp+ "JianCheng";
				lSQL = lSQL+ "='" +SqlText(strJianCheng)+"'";
				strTemp = ",";
			}
			if(lngBanBenHao != -1)
			{
				lSQL = lSQL+ strTemp+ "BanBenHao";
				lSQL = lSQL+ "=" +lngBanBenHao;
				strTemp = ",";
			}
			if(lngBeiYongZi != -1)
			{
				lSQL = lSQL+ strTemp+ "BeiYongZi";
				lSQL = lSQL+ "=" +lngBeiYongZi;
				strTemp = ",";
			}
			if(strBeiYongZiFu!="")
			{
				lSQL = lSQL+ strTemp+ "BeiYongZiFu";
				lSQL = lSQL+ "='" +SqlText(strBeiYongZiFu)+"'";
				strTemp = ",";
			}
			// Uses the HangBiaoShi property, which reads the same field, so an unset id gives
			// "Where HangBiaoShi=-1".
			lSQL = lSQL + " Where HangBiaoShi=" + HangBiaoShi;

			return lSQL;
		}

	}
}
