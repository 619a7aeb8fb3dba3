/*
 * Drives RunDynamic and Funcs in the same way as the example program, with function rows inserted
 * directly into P_LiuChengHanShuLeiBie. Cleanup uses the DongTaiKuTests Sql helper to remove these
 * rows and the library rows. Each test uses its own flow id, from 9101 to 9105, so it sees only
 * its own functions plus the global ones.
 */
using System;
using Xunit;

namespace PRITATO.GongZuoLiu.FlowDynamicDll.Tests
{
	/// <summary>
	/// 流程函数的载入、编译与运行，如工作流引擎所调用；测试函数行属流程9101起或以TG开头，前后清除
	/// </summary>
	public class RunDynamicTests : IDisposable
	{
		public RunDynamicTests()
		{
			Dispose();
		}

		public void Dispose()
		{
			DongTaiKuTests.Sql("delete from P_LiuChengHanShuLeiBie where GuanLianBiaoShi >= 9000 or HanShuBiaoShi like 'TG%'");
			DongTaiKuTests.Sql("delete from P_LiuChengDongTaiKu where BiaoShi >= 9000");
		}

		static void HanShu(string asBiaoShi, string asMingCheng, string asNeiRong, string asGuanLianBiaoShi)
		{
			// The flow id is written without quotes, so "-1" and "null" reach the database as SQL
			// values; the full name is the function name with "(...)" added.
			DongTaiKuTests.Sql("insert into P_LiuChengHanShuLeiBie values ('" + asBiaoShi + "', '" + asMingCheng + "(...)', '" + asMingCheng + "', '" + asNeiRong + "', 'shuo ming', 1, " + asGuanLianBiaoShi + ")");
		}

		static RunDynamic XinRun(long alGuanLianBiaoShi)
		{
			RunDynamic lRun = new RunDynamic(new PRITATO.GongZuoLiu.FlowWork.FlowWork(), DongTaiKuTests.FuWuQi, alGuanLianBiaoShi);
			lRun.DllPath = AppDomain.CurrentDomain.BaseDirectory;
			return lRun;
		}

		[Fact]
		public void FuncsInit_KeepsGlobalAndFlowFunctions()
		{
			// For flow 9101, both the -1 row and the null row are expected to load as global
			// functions, while the 9102 row is not.
			HanShu("TG1", "QuanJu", "//TG1", "-1");
			HanShu("TG2", "KongGuanLian", "//TG2", "null");
			HanShu("F1", "JiaFa", "//F1", "9101");
			HanShu("F2", "TaLiu", "//F2", "9102");
			RunDynamic lRun = XinRun(9101);
			Funcs lFuncs = new Funcs(lRun);
			Assert.True(lFuncs.Init(DongTaiKuTests.FuWuQi, 9101));

			Assert.Equal("F1", lFuncs.item("JiaFa").FUNC_ID);
			Assert.Equal("JiaFa(...)", lFuncs.item("JiaFa").FUNC_FULL);
			Assert.Equal("shuo ming", lFuncs.item("JiaFa").FUNC_DESC);
			Assert.NotNull(lFuncs.item("QuanJu"));
			Assert.NotNull(lFuncs.item("KongGuanLian"));
			Assert.Null(lFuncs.item("TaLiu"));
			// The code of each loaded function is expected to be added to FunCodes, followed by a
			// newline.
			Assert.Contains("//F1\n", lRun.FunCodes);
			Assert.DoesNotContain("//F2", lRun.FunCodes);
			Assert.Equal("JiaFa", lFuncs.GetItemByID("F1").FUNC_NAME);

			long llCount = lFuncs.Count;
			Assert.Same(lFuncs.item(0), lFuncs.GetItemByID(lFuncs.item(0).FUNC_ID));
			Assert.True(lFuncs.remove("JiaFa"));
			Assert.Null(lFuncs.item("JiaFa"));
			// remove by position returns a bool, and false is expected for a position past the
			// end.
			Assert.True(lFuncs.remove(0));
			Assert.Equal(llCount - 2, lFuncs.Count);
			Assert.False(lFuncs.remove(99));
		}

		[Fact]
		public void InitFunc_CompilesFlowFunctions_RunFuncRunsThemByName()
		{
			HanShu("F1", "JiaFa", "public string F1(string a, string b){ return (int.Parse(a) + int.Parse(b)).ToString(); }", "9101");
			HanShu("F2", "NiHao", "public string F2(){ return \"hi\"; }", "9101");
			RunDynamic lRun = XinRun(9101);
			Assert.Equal("", lRun.InitFunc());
			Assert.True(lRun.InitDataInst());
			// The function is called by its name, JiaFa, but the compiled method is named by its
			// id, F1; the arguments arrive as strings, so 2 and 3 are parsed and give "5".
			Assert.Equal("5", lRun.RunFunc("JiaFa(2,3)"));
			Assert.Equal("hi", lRun.RunFunc("NiHao()"));
			// An unknown function name is expected to give an empty result, not an error.
			Assert.Equal("", lRun.RunFunc("WuCi()"));
			Assert.Equal("", lRun.Clear());

			// After Clear, the same object can be set up and run again.
			Assert.Equal("", lRun.InitFunc());
			Assert.True(lRun.InitDataInst());
			Assert.Equal("5", lRun.RunFunc("JiaFa(2,3)"));
		}

		[Fact]
		public void InitFunc_CompileError_GivesLineWithinFunctionCode()
		{
			HanShu("F3", "Cuo", "public string F3(){\nreturn x;\n}", "9103");
			RunDynamic lRun = XinRun(9103);
			Assert.StartsWith("第2行：", lRun.InitFunc());
			// A second call reports the same error.
			Assert.StartsWith("第2行：", lRun.InitFunc());
		}

		[Fact]
		public void InitFuncOnlyCheck_ChecksFunCodes()
		{
			RunDynamic lRun = XinRun(9104);
			lRun.FunCodes = "public string F4(){\nreturn 1;\n}";
			Assert.StartsWith("第2行：", lRun.InitFunc(true));

			lRun = XinRun(9104);
			lRun.FunCodes = "public string F4(){ return \"1\"; }";
			Assert.Equal("", lRun.InitFunc(true));
		}

		[Fact]
		public void InitFunc_DuplicateBiaoShi_GivesRegistrationError()
		{
			DongTaiKuTests.DengJi(9001, 9105);
			DongTaiKuTests.DengJi(9001, 9105);
			// Duplicate library BiaoShi values make the library collection fail, as in the Cols
			// test, and InitFunc is expected to return this fixed message.
			Assert.Equal("初始化动态库错误，请检查P_LiuChengDongTaiKu表内数据", XinRun(9105).InitFunc());
		}
	}
}
