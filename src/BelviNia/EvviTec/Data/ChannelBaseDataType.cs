/*
 * Lists the shared channel settings: app keys, key and secret pairs, and a share path, valued by
 * declaration order.
 */
namespace BelviNia.EvviTec.Data
{
    public enum ChannelBaseDataType
    {
        UMENG_APPKEY,
        TalkingDataKey,
        ChannelId,
        ApplovinKey,
        VungleKey,
        WeixinKey,
        WeixinSecret,
        QqKey,
        QqSecret,
        SinaKey,
        SinaSecret,
        SharePath
    }
}
