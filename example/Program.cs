/*
 * Runs one flow function from the command line. args[0] is the flow id, parsed as a long, and
 * args[1] is the call text given to RunFunc. It prints the result, or prints the InitFunc error
 * and exits with 1.
 */
using System;
using PRITATO.GongZuoLiu.FlowDynamicDll;

namespace PRITATO.GongZuoLiu.Example
{
	/// <summary>
	/// 工作流引擎的那一部分：Example.exe 流程标识 "函数名(参数,...)"
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			RunDynamic loRun = new RunDynamic(new PRITATO.GongZuoLiu.FlowWork.FlowWork(), "pritato", Convert.ToInt64(args[0]));
			loRun.DllPath = AppDomain.CurrentDomain.BaseDirectory;
			string lsErr = loRun.InitFunc();
			if (lsErr != "")
			{
				Console.WriteLine(lsErr);
				return 1;
			}
			loRun.InitDataInst();
			Console.WriteLine(loRun.RunFunc(args[1]));
			loRun.Clear();
			return 0;
		}
	}
}
