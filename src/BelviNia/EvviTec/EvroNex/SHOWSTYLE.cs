/*
 * Tells apart two display states: a compact icon and a floating window.
 */
namespace BelviNia.EvviTec.EvroNex
{
    public enum SHOWSTYLE
    {
        icon, //图标状态
        floating, //浮窗状态
    }
}
