/*
 * Shared Spine runtime types: blend and mix settings, path constraint modes, texture wrapping and
 * loading hooks, and bone transform inheritance flags.
 */
namespace Spine
{
    public enum BlendMode
    {
        Normal = 0,
        Additive = 1,
        Multiply = 2,
        Screen = 3,
    }

    public interface IUpdatable
    {
        void Update();
    }

    /// <summary>
    /// Adds an Order value to an updatable constraint.
    /// </summary>
    public interface IConstraint : IUpdatable
    {
        int Order { get; }
    }

    public enum MixDirection
    {
        In = 0,
        Out = 1,
    }

    public enum MixPose
    {
        Setup = 0,
        Current = 1,
        CurrentLayered = 2,
    }

    public enum PositionMode
    {
        Fixed = 0,
        Percent = 1,
    }

    public enum RotateMode
    {
        Tangent = 0,
        Chain = 1,
        ChainScale = 2,
    }

    public enum SpacingMode
    {
        Length = 0,
        Fixed = 1,
        Percent = 2,
    }

    /// <summary>
    /// Load is given the atlas page for the texture at path; Unload gets the texture back as a
    /// plain object.
    /// </summary>
    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }

    public enum TextureWrap
    {
        MirroredRepeat = 0,
        ClampToEdge = 1,
        Repeat = 2,
    }

    /// <summary>
    /// Composite values are bit unions: OnlyTranslation 7 is 1 | 2 | 4 and NoScaleOrReflection 6 is
    /// 2 | 4, where bit 4 has no name of its own.
    /// </summary>
    [System.Flags]
    public enum TransformMode
    {
        Normal = 0,
        OnlyTranslation = 7,
        NoRotationOrReflection = 1,
        NoScale = 2,
        NoScaleOrReflection = 6,
    }
}
