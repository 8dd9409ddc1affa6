/*
 * Unity-side contracts for Spine components: access to skeleton data and animation state,
 * bone-update events, and a bundle of buffers passed to mesh callbacks.
 */
namespace Spine.Unity
{
    public interface IAnimationStateComponent
    {
        AnimationState AnimationState { get; }
    }

    public interface ISkeletonAnimation
    {
        event UpdateBonesDelegate UpdateLocal;
        event UpdateBonesDelegate UpdateWorld;
        event UpdateBonesDelegate UpdateComplete;
        void LateUpdate();
        Skeleton Skeleton { get; }
    }

    public interface ISkeletonComponent
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
        Skeleton Skeleton { get; }
    }

    /// <summary>
    /// Being a struct, it reaches a handler as a copy, but the arrays are references, so writing
    /// their elements changes the shared buffers.
    /// </summary>
    public struct MeshGeneratorBuffers
    {
        public int vertexCount;
        public UnityEngine.Vector3[] vertexBuffer;
        public UnityEngine.Vector2[] uvBuffer;
        public UnityEngine.Color32[] colorBuffer;
        public MeshGenerator meshGenerator;
    }

    public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);

    /// <summary>
    /// Handlers receive the ISkeletonAnimation, so one handler can serve several components.
    /// </summary>
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
}
