/*
 * Lists the Android channel setting keys, grouped by the service prefix on each name. No member
 * has an explicit value, so each integer is its position and inserting or reordering shifts every
 * later one. Several names match constants in SDKData.
 */
namespace BelviNia.EvviTec.Data
{
    public enum ChannelAndroidDataType
    {
        GdtAppId,
        GdtBannerKey,
        GdtInsertKey,
        GdtIncentInsertKey,
        GdtNativeKey,
        GdtSplashKey,
        GdtIncentSplashKey,

        MeizuAppId,
        MeizuAppKey,

        YumiId,

        M4399Key,
        AppName,

        TjAppKey,

        AwakeTime,

        OppoAppId,
        OppoBannerKey,
        OppoInsertKey,
        OppoAppKey,
        OppoAppSecret,

        LenovoBannerKey,
        LenovoInsertKey,
        LenovoIncentVideoKey,

        VivoAppId,
        VivoCpId,
        VivoAppKey,

        IapPayAppId,
        IapPayWaresId,
        IapPayPrivateKey,
        IapPayPublicKey,

        X7AppKey,
        X7RSA,

        ReyunKey,

        VungleAppId,
        VunglePlaceId,
        LanmeiAppId,

        DtseaSlotId,
    }
}
