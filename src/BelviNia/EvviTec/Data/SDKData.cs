/*
 * Holds the channel configuration as string constants, grouped into regions for base data, ad
 * keys, wake time and crash reporting. Because they are const, each value is compiled into every
 * assembly that reads it, so changing one needs those callers rebuilt. Most carry a trailing uuid
 * comment repeating the constant's name, and several names match members of ChannelAndroidDataType
 * and ChannelBaseDataType.
 */
namespace BelviNia.EvviTec.Data
{
    public static class SDKData
    {
        #region ==== 基础数据 ====

        /// <summary>
        /// 渠道ID
        /// </summary>
        public const string ChannelId = "xiaomi";

        /// <summary>
        /// TJSDK
        /// </summary>
        public const string TjAppKey = "YOUR_SDK_APP_KEY"; // uuid:TjAppKey

        /// <summary>
        /// UMeng
        /// </summary>
        public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY"; // uuid:UMENG_APPKEY

        /// <summary>
        /// TalkingData
        /// </summary>
        public const string TalkingDataKey = "YOUR_TALKINGDATA_KEY"; // uuid:TalkingDataKey

        //锐云
        public const string ReyunKey = ""; // uuid:ReyunKey;
                                           #endregion

        #region ==== 广点通广告 ====
        /// <summary>
        /// 广点通广告AppId
        /// </summary>
        public const string GdtAppId = "YOUR_GDT_APP_ID"; // uuid:GdtAppId

        /// <summary>
        /// The banner, insert and splash keys here sit under the app id of the same group, and all
        /// three names also appear in ChannelAndroidDataType.
        /// </summary>
        public const string GdtBannerKey = "YOUR_GDT_BANNER_KEY"; // uuid:GdtBannerKey

        public const string GdtInsertKey = "YOUR_GDT_INSERT_KEY"; // uuid:GdtInsertKey

        public const string GdtSplashKey = "YOUR_GDT_SPLASH_KEY"; // uuid:GdtSplashKey
        #endregion

        #region ==== 内嵌广点通广告 ====
        /// <summary>
        /// 唤醒时间
        /// </summary>
        public const string AwakeTime = "10"; // uuid:AwakeTime
        #endregion 

        #region ==== 小米广告 ====

        /// <summary>
        /// These two pay constants and DtseaSlotId have no uuid comment, unlike the other constants
        /// in this group.
        /// </summary>
        public const string XiaomiPayAppId = "YOUR_XIAOMI_PAY_APP_ID";

        public const string XiaomiPayAppKey = "YOUR_XIAOMI_PAY_APP_KEY";

        /// <summary>
        /// Its name matches the last member of ChannelAndroidDataType.
        /// </summary>
        public const string DtseaSlotId = "YOUR_DTSEA_SLOT_ID";

        /// <summary>
        /// 小米广告AppId
        /// </summary>
        public const string XiaomiAppId = "YOUR_XIAOMI_APP_ID"; // uuid:XiaomiAppId

        public const string XiaomiBannerKey = "YOUR_XIAOMI_BANNER_KEY"; // uuid:XiaomiBannerKey

        public const string XiaomiInsertKey = "YOUR_XIAOMI_INSERT_KEY"; // uuid:XiaomiInsertKey

        public const string XiaomiSplashKey = "YOUR_XIAOMI_SPLASH_KEY"; // uuid:XiaomiSplashKey

        #endregion

        #region ==== Bugly ====
        /// <summary>
        /// Bugly
        /// </summary>
        public const string BuglyAppID = "YOUR_BUGLY_APP_ID"; // uuid:BuglyAppID
        #endregion
    }
}
