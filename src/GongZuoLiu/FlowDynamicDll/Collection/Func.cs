/*
 * Serializable holder for one workflow function's id, name, full name, script and description;
 * every value starts as "" rather than null.
 */
using System;

namespace PRITATO.GongZuoLiu.FlowDynamicDll
{
	[Serializable]
	public class Func
	{
		private string strFuncID = "";
		private string strFuncName = "";
		private string strFuncFull = "";
		private string strFuncScri = "";
		private string strFuncDesc = "";

		public Func(){}

		public string FUNC_ID
		{
			get
			{
				return strFuncID;
			}
			set
			{
				strFuncID = value;
			}
		}

		public string FUNC_NAME
		{
			get
			{
				return strFuncName;
			}
			set
			{
				strFuncName = value;
			}
		}

		public string FUNC_FULL
		{
			get
			{
				return strFuncFull;
			}
			set
			{
				strFuncFull = value;
			}
		}

		public string FUNC_SCRI
		{
			get
			{
				return strFuncScri;
			}
			set
			{
				strFuncScri = value;
			}
		}

		public string FUNC_DESC
		{
			get
			{
				return strFuncDesc;
			}
			set
			{
				strFuncDesc = value;
			}
		}

	}
}
