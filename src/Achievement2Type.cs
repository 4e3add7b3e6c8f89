//成就条件类型, 转成int给Achievement2.addcondition; 其他类型由调用处直接写数字(1~24,29,32,34~37)
public enum Achievement2Type
{
	/// <summary>
	/// These values share one id space with the raw numbers that callers pass, so none may clash.
	/// </summary>
	cost		= 0,	//金币变化
	itemuse		= 25,	//使用道具
	itementire	= 26,	//道具全部用过
	itemuse5	= 27,	//一局用5次道具
	itemuse10	= 28,	//一局用10次道具
}
