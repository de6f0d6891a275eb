namespace BelviNia.EvviTec.EvroNex
{
    /// <summary>
    /// 广告类型
    /// </summary>
	public enum ADTYPE
	{
        /// <summary>
        /// 常驻图标
        /// </summary>
		icon,

        /// <summary>
        /// 插屏
        /// </summary>
		insert

	}
}
