-- 流程动态库与流程函数的表，标识符不加引号，与代码中的SQL一致
create table P_LiuChengDongTaiKu (
	HangBiaoShi bigint primary key,
	BiaoShi bigint,
	KuangJiaKuBiaoZhi bigint,
	GuanLianBiaoShi bigint,
	JiLuLeiXing bigint,
	MiaoShu text,
	JianCheng text,
	BanBenHao bigint,
	BeiYongZi bigint,
	BeiYongZiFu text
);

create table P_LiuChengHanShuLeiBie (
	HanShuBiaoShi text,
	HanShuQuanCheng text,
	HanShuMingCheng text,
	HanShuNeiRong text,
	HanShuShuoMing text,
	JiLuLeiXing bigint,
	GuanLianBiaoShi bigint
);

-- 全局库（GuanLianBiaoShi -1）：生成的代码用到的工作流引擎FlowWork（KuangJiaKuBiaoZhi 0，在DllPath下）与System.Data、System.Xml（1，按名称）
insert into P_LiuChengDongTaiKu (HangBiaoShi, BiaoShi, KuangJiaKuBiaoZhi, GuanLianBiaoShi, JiLuLeiXing, MiaoShu, JianCheng) values
	(1, 1, 0, -1, 0, '工作流引擎FlowWork', 'PRITATO.GongZuoLiu.FlowWork.dll'),
	(2, 2, 1, -1, 0, 'System.Data', 'System.Data.dll'),
	(3, 3, 1, -1, 0, 'System.Xml', 'System.Xml.dll');
