// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and AsyncOperation: a scene load clears the scene objects and builds `scenes/<name>` through EngineHost.SceneLoader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            m_Progress = 1f;
            m_IsDone = true;
            if (completed != null)
            {
                completed(this);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        /// <summary>
        /// Only Single exists here, while Unity's LoadSceneMode also has Additive.
        /// </summary>
        Single = 0
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_Handle;

        public string name
        {
            get { return m_Name; }
        }

        public override bool Equals(object other)
        {
            return other is Scene && ((Scene)other).m_Handle == m_Handle;
        }

        public override int GetHashCode()
        {
            return m_Handle;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.m_Handle == b.m_Handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.m_Handle != b.m_Handle;
        }
    }

    public static class SceneManager
    {
        private sealed class PendingLoad
        {
            internal string m_Name;
            internal AsyncOperation m_Operation;
        }

        private static int s_NextHandle = 1;
        internal static Scene s_Active = NewScene("");
        private static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        private static Scene NewScene(string name)
        {
            Scene s = new Scene();
            s.m_Name = name;
            s.m_Handle = s_NextHandle++;
            return s;
        }

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        // The load happens at the start of the next frame, as in Unity.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            PendingLoad p = new PendingLoad();
            p.m_Name = sceneName;
            p.m_Operation = new AsyncOperation();
            // Progress reads 0.9 from the start and jumps to 1 on completion here, while in Unity
            // it climbs as the scene loads.
            p.m_Operation.m_Progress = 0.9f;
            s_Pending.Add(p);
            return p.m_Operation;
        }

        internal static void RunPendingLoad()
        {
            while (s_Pending.Count > 0)
            {
                PendingLoad p = s_Pending[0];
                if (!p.m_Operation.allowSceneActivation)
                {
                    return;
                }
                s_Pending.RemoveAt(0);
                Load(p.m_Name);
                p.m_Operation.Complete();
            }
        }

        private static void Load(string name)
        {
            EngineHost.DestroySceneObjects();
            s_Active = NewScene(name);
            string file = SceneFile(name);
            if (file != null && EngineHost.SceneLoader != null)
            {
                EngineHost.BuildScene(() => EngineHost.SceneLoader(file));
            }
            if (sceneLoaded != null)
            {
                sceneLoaded(s_Active, LoadSceneMode.Single);
            }
        }

        // `scenes/<name>` under the resources root, with or without an extension; null when absent.
        private static string SceneFile(string name)
        {
            string dir = Path.Combine(EngineHost.ResourcesPath, "scenes");
            string exact = Path.Combine(dir, name);
            if (File.Exists(exact))
            {
                return exact;
            }
            if (!Directory.Exists(dir))
            {
                return null;
            }
            return Directory.GetFiles(dir, name + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        internal static void ResetState()
        {
            s_Pending.Clear();
            s_Active = NewScene("");
            sceneLoaded = null;
        }
    }
}
