/*
 * Tests P_LiuChengDongTaiKu and P_LiuChengDongTaiKu_Cols against the database named by the pritato
 * connection string. Parallel test runs are turned off for the assembly, so tests that delete and
 * insert the same rows cannot overlap. RunDynamicTests also uses the Sql and DengJi helpers.
 */
using System;
using PRITATO.KaiFaPingTai.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRITATO.GongZuoLiu.FlowDynamicDll.Tests
{
	/// <summary>
	/// 流程动态库的登记、打开、修改、删除与集合，对真实数据库；测试行的BiaoShi自9000起，前后清除
	/// </summary>
	public class DongTaiKuTests : IDisposable
	{
		public const string FuWuQi = "pritato";

		public DongTaiKuTests()
		{
			// Clears rows left behind by an earlier run before this test inserts its own.
			Dispose();
		}

		public void Dispose()
		{
			Sql("delete from P_LiuChengDongTaiKu where BiaoShi >= 9000");
		}

		internal static void Sql(string asSQL)
		{
			// Each call opens its own connection and closes it through Clear, so the statement is
			// not tied to the objects under test.
			CDBBase ldb = new CDBBase(FuWuQi);
			ldb.DataAccessManage.Open();
			ldb.DataAccessManage.ExecuteNonQuery(asSQL);
			ldb.Clear();
		}

		/// <summary>
		/// Sets fixed values after Init and fails the test unless InsertData returns an empty
		/// string; the OpenData test checks these same values when it reads the row back.
		/// </summary>
		internal static P_LiuChengDongTaiKu DengJi(long alBiaoShi, long alGuanLianBiaoShi)
		{
			P_LiuChengDongTaiKu lo = new P_LiuChengDongTaiKu(FuWuQi);
			lo.Init();
			lo.BiaoShi = alBiaoShi;
			lo.GuanLianBiaoShi = alGuanLianBiaoShi;
			lo.KuangJiaKuBiaoZhi = 1;
			lo.JiLuLeiXing = 2;
			lo.MiaoShu = "it's";
			lo.JianCheng = "Lib" + alBiaoShi + ".dll";
			lo.BanBenHao = 3;
			lo.BeiYongZi = 4;
			lo.BeiYongZiFu = "bei";
			Assert.Equal("", lo.InsertData());
			return lo;
		}

		static P_LiuChengDongTaiKu DaKai(string asHangBiaoShi)
		{
			P_LiuChengDongTaiKu lo = new P_LiuChengDongTaiKu(FuWuQi);
			Assert.Equal("", lo.OpenData(asHangBiaoShi));
			return lo;
		}

		[Fact]
		public void InsertData_StoresRowUnderNextRowId()
		{
			// Read before the insert, so it is the HangBiaoShi that the new row is expected to
			// get.
			long llNext = new CDBBase(FuWuQi).GetMaxHangBiaoShi("P_LiuChengDongTaiKu");
			P_LiuChengDongTaiKu lo = DengJi(9001, 101);
			Assert.Equal(llNext, lo.HangBiaoShi);
			Assert.Equal("it's", DaKai(llNext.ToString()).MiaoShu);
		}

		[Fact]
		public void OpenData_FillsEveryField_NonNumericIdLeavesInitValues()
		{
			P_LiuChengDongTaiKu lo = DaKai(DengJi(9001, 101).HangBiaoShi.ToString());
			Assert.Equal(new object[] { 9001L, 1L, 101L, 2L, "it's", "Lib9001.dll", 3L, 4L, "bei" },
				new object[] { lo.BiaoShi, lo.KuangJiaKuBiaoZhi, lo.GuanLianBiaoShi, lo.JiLuLeiXing, lo.MiaoShu, lo.JianCheng, lo.BanBenHao, lo.BeiYongZi, lo.BeiYongZiFu });

			// A non-numeric id: DaKai still expects an empty error, and the object is expected to
			// keep its starting values, -1 and an empty JianCheng.
			lo = DaKai("1 or 1=1");
			Assert.Equal(-1, lo.HangBiaoShi);
			Assert.Equal("", lo.JianCheng);
		}

		[Fact]
		public void UpdateData_WritesFieldsNotAtInitValue()
		{
			long llHangBiaoShi = DengJi(9001, 101).HangBiaoShi;
			P_LiuChengDongTaiKu lo = new P_LiuChengDongTaiKu(FuWuQi);
			lo.Init();
			// Only HangBiaoShi, MiaoShu and BanBenHao differ from their Init values, so the stored
			// JianCheng is expected to stay as it was.
			lo.HangBiaoShi = llHangBiaoShi;
			lo.MiaoShu = "new";
			lo.BanBenHao = 7;
			Assert.Equal("", lo.UpdateData(""));

			lo = DaKai(llHangBiaoShi.ToString());
			Assert.Equal("new", lo.MiaoShu);
			Assert.Equal(7, lo.BanBenHao);
			Assert.Equal("Lib9001.dll", lo.JianCheng);
		}

		[Fact]
		public void DeleteData_RemovesRow()
		{
			P_LiuChengDongTaiKu lo = DengJi(9001, 101);
			lo.DeleteData(lo.HangBiaoShi.ToString());
			// -1 is the value left when no row matches, as in the non-numeric case above.
			Assert.Equal(-1, DaKai(lo.HangBiaoShi.ToString()).HangBiaoShi);
		}

		[Fact]
		public void ColsInit_HoldsFlowAndGlobalRowsByBiaoShi_DuplicateBiaoShiEmptiesIt()
		{
			DengJi(9001, 101);
			DengJi(9002, 102);
			// The -1 row and the 101 rows are expected in the collection for flow 101, keyed by
			// BiaoShi; the 102 row is not, so Item("9002") gives null.
			DengJi(9003, -1);
			P_LiuChengDongTaiKu_Cols lCols = new P_LiuChengDongTaiKu_Cols();
			Assert.Equal("", lCols.Init(FuWuQi, 101));
			Assert.Equal(101, lCols.Item("9001").GuanLianBiaoShi);
			Assert.Equal(-1, lCols.Item("9003").GuanLianBiaoShi);
			Assert.Null(lCols.Item("9002"));
			for (int i = 0; i < lCols.Count; i++)
			{
				Assert.Contains(lCols.Item(i).GuanLianBiaoShi, new long[] { 101, -1 });
			}
			int liCount = lCols.Count;
			// Removes the entry from the collection only; the 9001 row stays in the table.
			lCols.Remove("9001");
			Assert.Null(lCols.Item("9001"));
			Assert.Equal(liCount - 1, lCols.Count);

			// With the earlier 9001 row still stored, this makes three rows with BiaoShi 9001, so
			// Init is expected to report an error and leave the collection empty.
			DengJi(9001, 101);
			DengJi(9001, 101);
			lCols = new P_LiuChengDongTaiKu_Cols();
			Assert.NotEqual("", lCols.Init(FuWuQi, 101));
			Assert.Equal(0, lCols.Count);
		}
	}
}
