// Stands in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and UnityEngine.AsyncOperation.
// Scenes are builders registered with EngineHost.RegisterScene.
using System;

namespace UnityEngine
{
    /// <summary>Scene load in progress: progress climbs to 0.9 over three frames, then the scene loads at the end of the
    /// first frame where allowSceneActivation is true (isDone, progress 1).</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        internal float m_Progress;
        internal bool m_Done;
        public bool isDone => m_Done;
        public float progress => m_Progress;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void RaiseCompleted() { try { completed?.Invoke(this); } catch (Exception ex) { EngineHost.Report(ex, "AsyncOperation.completed"); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string m_Name;
        public string name => m_Name;
        public bool isLoaded => m_Name != null;
        public bool IsValid() => m_Name != null;
        public override string ToString() => m_Name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => EngineHost.RequestLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { m_Scene = sceneName };
            EngineHost.s_AsyncOps.Add(op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { m_Name = EngineHost.ActiveScene };
        public static int sceneCount => 1;
    }
}
