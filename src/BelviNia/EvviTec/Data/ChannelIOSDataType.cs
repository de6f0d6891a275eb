/*
 * Names the iOS-specific channel settings, of which AppleId is the only one.
 */
namespace BelviNia.EvviTec.Data
{
    public enum ChannelIOSDataType
    {
        AppleId,
    }
}
