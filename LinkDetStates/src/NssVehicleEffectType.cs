public enum NssVehicleEffectType
{
	None,

	No2Accelerate,	//N2氮气加速
	No2Super,		//氮气超级加速
	No2Perfect,
	BoostSmall,		//小加速
	ScenceAccelerate, //加速带加速
	Decelerate,		//减速带减速
    BoostStart,
	/// <summary>
	/// Max is 8, one past BoostStart.
	/// </summary>
	Max
}
