/*
 * Lists a channel's build identity fields: ids, product and bundle data, icon and splash art,
 * define symbols and library settings.
 */
namespace BelviNia.EvviTec.Data
{
    public enum ChannelBaseInfoType
    {
        ChannelId,
        ChannelCN,
        Platform,
        ProductName,
        BundleId,
        BundleVersion,
        ShortBundleVersion,
        BundleVersionCode,

        Icon,
        Splash,

        DefineSymbol,
        AndroidLib,
        MetaDataX,
    }
}
