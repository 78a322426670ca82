/*
 * A two-valued tip style, OnlyOnce as 0 and Repeat as 1.
 */
namespace Cyroto.Norm.UniversalNorm
{
    public enum TipStyle
    {
        OnlyOnce = 0,
        Repeat = 1
    }
}
