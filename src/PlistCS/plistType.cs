namespace PlistCS
{
    /// <summary>
    /// Plist类型
    /// </summary>
    public enum plistType
    {
        /// <summary>
        /// 自动
        /// </summary>
        Auto,
        /// <summary>
        /// 二进制，优点：文件小，运行速度快。缺点：可读性差
        /// </summary>
        Binary,
        /// <summary>
        /// Xml，优点：文件格式可读性好。缺点：文件较大
        /// </summary>
        Xml
    }
}
