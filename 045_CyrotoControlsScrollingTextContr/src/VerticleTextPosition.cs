/*
 * Chooses where the ticker text sits within the control's height.
 */
namespace Cyroto.Controls.ScrollingTextControl
{
    public enum VerticleTextPosition
    {
        Top,
        Center,
        Bottom
    }
}
