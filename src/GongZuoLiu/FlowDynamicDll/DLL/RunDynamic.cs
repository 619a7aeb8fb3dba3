/*
 * Compiles the workflow function code stored in the database into an in-memory assembly and calls
 * those functions by name through reflection. InitFunc reads reference assemblies from
 * P_LiuChengDongTaiKu_Cols and function bodies through Funcs. It then wraps the bodies in a
 * generated RunFuncClass and compiles them, and any compile errors go to ErrInfo. InitDataInst
 * creates one RunFuncClass instance, passing in the flow work object and server identifier.
 * RunFunc parses calls such as "Name(a,b)" and invokes the matching method on that instance, so
 * the three must be called in that order.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.CSharp;
using System.Reflection;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Text;
using System.Reflection.Emit;
using PRITATO.Command.Collection;

namespace PRITATO.GongZuoLiu.FlowDynamicDll 
{
    [Serializable]
    public class RunDynamic
    {
        object CurFlowWork = null;
        long _GuanLianBiaoShi = 0;
        string _FuWuQiBiaoShi = "";
        
		private string strErrInfo = "";
        /// <summary>
        /// Assembly references passed to the compiler, one for each P_LiuChengDongTaiKu row.
        /// </summary>
        string[] strNameSpaceDlls = new string[] { "" };
        string strNameSpaces = "";
        string strDyFuncBegin = "";
        /// <summary>
        /// Function bodies placed inside the generated class; Funcs.Init appends to it through
        /// FunCodes.
        /// </summary>
        string strDyFuncs = "";
        string strDyFuncEnd = "";
        string strDyDllCodes = "";

        string strPath = "";
        Type tFunRun = null;
        Object objDyRun = null;
        Assembly Dyassembly = null;
        Funcs mFuncs = null;
        public RunDynamic(object aFlowWork, string asFuWuQiBiaoShi, long alGuanLianBiaoShi)
		{
            CurFlowWork = aFlowWork;
            _FuWuQiBiaoShi = asFuWuQiBiaoShi;
            _GuanLianBiaoShi = alGuanLianBiaoShi;
		}

		public string DllPath
		{
			get
			{
				return strPath;
			}
            set
            {
                strPath = value;
            }
		}

        public object FlowWork
        {
            get
            {
                return CurFlowWork;
            }
            set
            {
                CurFlowWork = value;
            }
        }

		public string ErrInfo
		{
			get
			{
				return strErrInfo;
			}
            set
            {
                strErrInfo = value;
            }
		}

        public string FunCodes
        {
            get
            {
                return strDyFuncs;
            }
            set
            {
                strDyFuncs = value;
            }
        }

        /// <summary>
        /// Builds the reference list and compiles the generated source, returning "" on success or
        /// error text. When isOnlyCheck is true, the function list is not reloaded and the current
        /// FunCodes text is compiled as it stands, so callers can set FunCodes and use this call
        /// only to check that code.
        /// </summary>
        public string InitFunc(bool isOnlyCheck = false)
        {
            try
            {
                P_LiuChengDongTaiKu_Cols mLiuChengDongTaiKu = new P_LiuChengDongTaiKu_Cols();
                if (mLiuChengDongTaiKu.Init(_FuWuQiBiaoShi, _GuanLianBiaoShi) != "")
                {
                    return "初始化动态库错误，请检查P_LiuChengDongTaiKu表内数据";
                }
                strNameSpaceDlls = new string[mLiuChengDongTaiKu.Count];
                for (int i = 0;i < mLiuChengDongTaiKu.Count;i++)
			    {
                    // When DllPath is set, rows with KuangJiaKuBiaoZhi 0 are resolved under that
                    // folder; other rows pass JianCheng to the compiler unchanged.
                    if (strPath != "" && mLiuChengDongTaiKu.Item(i).KuangJiaKuBiaoZhi == 0)
                    {
                        strNameSpaceDlls[i] = System.IO.Path.Combine(strPath, mLiuChengDongTaiKu.Item(i).JianCheng);
                    }
                    else
                    {
                        strNameSpaceDlls[i] = mLiuChengDongTaiKu.Item(i).JianCheng;
                    }
			    }
                if (!isOnlyCheck) {
                    // Clearing strDyFuncs before Funcs.Init is required because Init appends to
                    // it; without this, code from an earlier call would be compiled twice.
                    mFuncs = null;
                    strDyFuncs = "";
                    mFuncs = new Funcs(this);
                    mFuncs.Init(_FuWuQiBiaoShi, _GuanLianBiaoShi);
                }
                
                strNameSpaces = "using System;\n";
                strNameSpaces += "using System.Data;\n";
                strNameSpaces += "using System.Reflection;\n";
                strNameSpaces += "using System.Reflection.Emit;\n";
                strNameSpaces += "using System.Xml;\n";
                strDyFuncBegin = "namespace PRITATO.GongZuoLiu.FlowDynamicDll{\n";
                strDyFuncBegin += "public class RunFuncClass{\n";
                // 动态加载类库时，为了灵活改变被调用类库中函数调用对象，把被调用类库中全局以外变量
                // 配置在这里
                strDyFuncBegin += "PRITATO.GongZuoLiu.FlowWork.FlowWork  CurFlowWork=null;\n";
                strDyFuncBegin += "private string strFuWuQiBiaoShi=\"\";\n";

                // The generated constructor casts its first argument to FlowWork.FlowWork, so the
                // object given to RunDynamic must be of that type or InitDataInst fails.
                strDyFuncBegin += "public  RunFuncClass(object aWork,string asFuWuQiBiaoShi){ CurFlowWork=(PRITATO.GongZuoLiu.FlowWork.FlowWork)aWork;strFuWuQiBiaoShi=asFuWuQiBiaoShi; }\n";
                strDyFuncEnd = "}}";

                strDyDllCodes = strNameSpaces + strDyFuncBegin + strDyFuncs + strDyFuncEnd;
                Dyassembly = ComplieCodeDomToAssembly(strDyDllCodes, new Microsoft.CSharp.CSharpCodeProvider());
                // ComplieCodeDomToAssembly fills strErrInfo with compile errors and returns null,
                // so a non-empty value here means Dyassembly is unusable.
                if (strErrInfo != "")
                {
                    return strErrInfo;
                }
                else
                {
                    strErrInfo = "";
                }
                return "";
            }
            catch (Exception e)
            {
                return e.Message;
            }

        }

        /// <summary>
        /// Returns false if the last compile failed or the type cannot be created. The type lookup
        /// ignores case and throws when the type is missing, and that exception is caught here.
        /// </summary>
        public bool InitDataInst()
        {
            try
            {
                if (strErrInfo != "")
                {
                    return false;
                }
                tFunRun = Dyassembly.GetType("PRITATO.GongZuoLiu.FlowDynamicDll.RunFuncClass", true, true);
                //构造函数参数个数和语句
                objDyRun = tFunRun.InvokeMember(null, BindingFlags.CreateInstance, null, null,new object[]{CurFlowWork,_FuWuQiBiaoShi});
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Compiles in memory against strNameSpaceDlls. On failure it returns null and leaves the
        /// errors in strErrInfo, with each line number shifted so it counts from the first line of
        /// the function bodies.
        /// </summary>
        public Assembly ComplieCodeDomToAssembly(string compilationUnit, CodeDomProvider languageProvider)
        {
            ICodeCompiler compiler = languageProvider.CreateCompiler();
            CompilerParameters opts = new CompilerParameters(strNameSpaceDlls);
            opts.GenerateInMemory = true;
            opts.IncludeDebugInformation = true;
            opts.TreatWarningsAsErrors = false;

            CompilerResults results = compiler.CompileAssemblyFromSource(opts, compilationUnit);

            strErrInfo = "";

            if (results.NativeCompilerReturnValue != 0)
            {
                StringBuilder message = new StringBuilder();
                int lineCount = Regex.Matches(strNameSpaces + strDyFuncBegin, "\n").Count;
                foreach (CompilerError current in results.Errors)
                {
                    message.AppendFormat("第{0}行： {1}\r\n", current.Line - lineCount, current.ErrorText);
                }
                strErrInfo = message.ToString();

                return null;
            }

            return results.CompiledAssembly;
        }

        /// <summary>
        /// Takes a call such as "Sum(1,2)". The part before "(" is looked up by name in Funcs, and
        /// the method whose name is that entry's FUNC_ID is invoked. For example, "Sum(1,2)" splits
        /// into "Sum" and "1,2)", then into "1,2" and the string arguments "1" and "2".
        /// </summary>
        public string RunFunc(string FuncName)
        {
            try
            {
                string strTemp = "";
                string[] strPara;
                string strPara2 = "";
                strTemp = FuncName;
                strPara = strTemp.Split("(".ToCharArray());
                strTemp = strPara[0];
                strTemp = mFuncs.item(strTemp).FUNC_ID;

                if (strPara.Length >= 2)
                {
                    strPara2 = strPara[1];
                    // A remainder of ")" alone (as in "Sum()"), or one of just a blank or empty
                    // string, means no arguments; "Sum(5)" leaves "5)", which is long enough to
                    // parse.
                    if (strPara2.Trim().Length > 1)
                    {
                        strPara = strPara2.Split(")".ToCharArray());
                        strPara2 = strPara[0];
                        strPara = strPara2.Split(",".ToCharArray());
                        return tFunRun.InvokeMember(strTemp, BindingFlags.InvokeMethod, null, objDyRun, strPara).ToString();
                    }
                    else
                    {
                        return tFunRun.InvokeMember(strTemp, BindingFlags.InvokeMethod, null, objDyRun, null).ToString();
                    }
                }
                else
                {
                    return tFunRun.InvokeMember(strTemp, BindingFlags.InvokeMethod, null, objDyRun, null).ToString();
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Drops the function list, the instance, the type and the assembly, so InitFunc and
        /// InitDataInst must run again before RunFunc.
        /// </summary>
        public string Clear()
        {
            try
            {
                mFuncs.Clear();
                mFuncs = null;
                objDyRun = null;
                tFunRun = null;
                Dyassembly = null;
                return "";
            }
            catch (Exception e)
            {
                return e.Message;
            }

        }

    }
}
