/*
 * Names the ways a bolt's animation can run; None is zero.
 */
namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None = 0,
        Random = 1,
        Loop = 2,
        PingPong = 3,
    }
}
