/*
 * Loads the workflow functions from P_LiuChengHanShuLeiBie into a Cols collection keyed by
 * function name and lets callers look them up by name, index or id. While loading, Init also
 * appends each function's code body to the FunCodes of the RunDynamic passed to the constructor,
 * and that text becomes the source RunDynamic compiles. Clear sets the collection to null, so
 * lookups and removals end in their catch blocks until Init runs again.
 */
using System;
using PRITATO.KaiFaPingTai.Base;


namespace PRITATO.GongZuoLiu.FlowDynamicDll
{
	[Serializable]
	public class Funcs
	{
		public long Count
		{
			get
			{
				// Reads the collection directly outside any try block, so after Clear it throws
				// instead of returning 0.
				return mFuncs.Count;
			}
		}

		private PRITATO.Command.Collection.Cols mFuncs = new PRITATO.Command.Collection.Cols();
        private RunDynamic mRunDy = null;
        public Funcs(RunDynamic aRunDy)
		{
            mRunDy = aRunDy;
		}

        /// <summary>
        /// Loads rows with JiLuLeiXing=1 whose GuanLianBiaoShi is null or -1, and when
        /// alGuanLianBiaoShi is not -1 also rows whose GuanLianBiaoShi equals it. It replaces the
        /// whole collection and returns false on any exception.
        /// </summary>
        public bool Init(string asFuWuQiBiaoShi, long alGuanLianBiaoShi)
		{
			try
			{
				string strTmp = "";
				Func lFunc = null;
				
				if(alGuanLianBiaoShi == -1)
				{
					strTmp = "select HanShuBiaoShi, HanShuQuanCheng, HanShuMingCheng, HanShuNeiRong, HanShuShuoMing from P_LiuChengHanShuLeiBie where JiLuLeiXing=1 And (GuanLianBiaoShi is null  Or GuanLianBiaoShi=-1) ";
				}
				else
				{
					
					strTmp = "select HanShuBiaoShi, HanShuQuanCheng, HanShuMingCheng, HanShuNeiRong, HanShuShuoMing from P_LiuChengHanShuLeiBie where  JiLuLeiXing=1 And ((GuanLianBiaoShi is null Or GuanLianBiaoShi=-1) or (GuanLianBiaoShi=" + alGuanLianBiaoShi.ToString() + ")) ";
				}
                CDBBase ldb = new CDBBase(asFuWuQiBiaoShi);
                ldb.DataAccessManage.Open();
                System.Data.IDataReader mDr;
                mDr = ldb.DataAccessManage.ExecuteReader(strTmp);
				mFuncs = new PRITATO.Command.Collection.Cols();
				while(mDr.Read())
				{
					lFunc = new Func();
					lFunc.FUNC_ID = mDr["HanShuBiaoShi"].ToString();
					lFunc.FUNC_NAME = mDr["HanShuMingCheng"].ToString();
					lFunc.FUNC_FULL = mDr["HanShuQuanCheng"].ToString();
					lFunc.FUNC_DESC = mDr["HanShuShuoMing"].ToString();
                    // Only non-null code bodies are added, each followed by "\n" so consecutive
                    // bodies start on new lines of the compiled source.
                    if (mDr["HanShuNeiRong"] != DBNull.Value)
                    {
                        // Without a RunDynamic, functions are still listed but no code is
                        // gathered.
                        if (mRunDy != null)
                        {
                            mRunDy.FunCodes = mRunDy.FunCodes + mDr["HanShuNeiRong"].ToString() + "\n";
                        }
                    }
			
					// Entries are keyed by FUNC_NAME; the method a caller invokes is later found
					// through this key and then called by FUNC_ID.
					mFuncs.Add(lFunc.FUNC_NAME,lFunc);

				}
				mDr = null;
 				ldb.DataAccessManage.Close();
                ldb.Clear();
                ldb = null;
				return true;
			}
			catch
			{
				return false;
			}
		}

		public Func item(string Name)
		{
			try
			{
				return (Func) mFuncs.Item(Name);
			}
			catch
			{
				return null;
			}
		}

		public Func item(int Index)
		{
			try
			{
				return (Func)mFuncs.Item(Index);
			}
			catch
			{
				return null;
			}

		}
		/// <summary>
		/// Linear scan that returns the first entry whose FUNC_ID equals the argument, or null when
		/// none matches.
		/// </summary>
		public Func GetItemByID(string FuncID)
		{
			try
			{
				Func lFunc;
				for(int liIndex = 0;liIndex <= mFuncs.Count - 1; liIndex ++)
				{
					lFunc = (Func) mFuncs.Item(liIndex);
					if( lFunc.FUNC_ID == FuncID)
					{
						return lFunc;
					}
				}
				return null;
			}
			catch
			{
				return null;
			}

		}

		public bool remove(int Index)
		{
			try
			{
				mFuncs.Remove(Index);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool remove(string Name)
		{
			try
			{
				mFuncs.Remove(Name);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Sets the collection to null after emptying it; Init must run before this instance is
		/// used again.
		/// </summary>
		public bool Clear()
		{
			try
			{
				Func lFunc;
				for(int liIndex = 0;liIndex <= mFuncs.Count - 1; liIndex ++)
				{
					lFunc = (Func) mFuncs.Item(liIndex);
					lFunc = null;
				}
				lFunc = null;
				mFuncs.Clear();
				mFuncs = null;
				return true;
			}
			catch
			{
				return false;
			}
		}


	}
}
