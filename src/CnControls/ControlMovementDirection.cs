/*
 * Bit flags for movement axes; Both (3) equals Horizontal | Vertical.
 */
namespace CnControls
{
    [System.Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 2,
        Both = 3,
    }
}
