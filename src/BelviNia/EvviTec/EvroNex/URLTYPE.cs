/*
 * Tags a target as either app or h5, with app at zero.
 */
namespace BelviNia.EvviTec.EvroNex
{
    public enum URLTYPE
    {
        app,
        h5
    }
}
