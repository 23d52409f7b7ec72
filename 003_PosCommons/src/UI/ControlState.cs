/*
 * Internal list of a control's visual states: hover, normal, pressed and focus.
 */
namespace PosCommons.UI
{
    internal enum ControlState
    {
        Hover,
        Normal,
        Pressed,
        Focus
    }
}
