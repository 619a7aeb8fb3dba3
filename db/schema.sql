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
