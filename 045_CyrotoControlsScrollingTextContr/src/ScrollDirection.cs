/*
 * Sets which way the ticker text moves across the control.
 */
namespace Cyroto.Controls.ScrollingTextControl
{
    public enum ScrollDirection
    {
        RightToLeft,
        LeftToRight
    }
}
