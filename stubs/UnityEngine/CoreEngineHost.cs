// Stand-in for the Unity player loop: EngineHost runs frames (Awake/OnEnable/Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, deferred Destroy) for the player program and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static string s_ResourcesPath;
        private static string s_PersistentDataPath;
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        private static int s_AssetDepth;
        private static List<GameObject> s_AssetBuilt;
        private static bool s_InFrame;

        // Root for Resources.Load; default: env UNITY_RESOURCES, else the first ancestor of the base directory (or of the current directory) holding src/Resources.
        public static string ResourcesPath
        {
            get
            {
                if (s_ResourcesPath == null)
                {
                    s_ResourcesPath = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                    if (string.IsNullOrEmpty(s_ResourcesPath))
                    {
                        s_ResourcesPath = FindResources(AppDomain.CurrentDomain.BaseDirectory) ?? FindResources(Directory.GetCurrentDirectory()) ?? Path.Combine(Directory.GetCurrentDirectory(), "Resources");
                    }
                }
                return s_ResourcesPath;
            }
            set { s_ResourcesPath = value; }
        }

        // Where PlayerPrefs keeps its file; default env UNITY_PERSISTENT_DATA, else ~/.config/unity-standin.
        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
                    if (string.IsNullOrEmpty(s_PersistentDataPath))
                    {
                        string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                        s_PersistentDataPath = Path.Combine(Path.Combine(home, ".config"), "unity-standin");
                    }
                }
                return s_PersistentDataPath;
            }
            set
            {
                s_PersistentDataPath = value;
                PlayerPrefs.Unload();
            }
        }

        // Hook for the scene description work: given the path of the file `scenes/<name>` (found under ResourcesPath), creates the scene's objects.
        // Objects made inside it are built first and woken (Awake/OnEnable) together once it returns.
        public static Action<string> SceneLoader = PrefabDescription.LoadScene;

        // Hook for the prefab description work: given the path of a `.prefab` file, builds its GameObject tree (kept as an asset: not in the scene, not updated).
        public static Func<string, GameObject> PrefabLoader = PrefabDescription.LoadPrefab;

        private static string FindResources(string start)
        {
            try
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(Path.Combine(d.FullName, "src"), "Resources");
                    if (Directory.Exists(p))
                    {
                        return p;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        // Set by Application.Quit; the player program stops when it sees it.
        public static bool QuitRequested;

        public static void Frame(float deltaTime)
        {
            if (s_InFrame)
            {
                throw new InvalidOperationException("EngineHost.Frame called from inside a frame");
            }
            s_InFrame = true;
            Application.s_MainThread = System.Threading.Thread.CurrentThread;
            try
            {
                SceneManager.RunPendingLoad();
                Time.BeginFrame(deltaTime);
                Input.BeginFrame();
                Lifecycle.RunPendingStarts();

                while (Time.NextFixedStep())
                {
                    foreach (MonoBehaviour b in Behaviours())
                    {
                        if (b.m_Started && b.isActiveAndEnabled)
                        {
                            Call(Loop(b).m_FixedUpdate);
                        }
                    }
                    Scheduler.ResumeFixedPhase();
                }
                Time.EndFixedSteps();

                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.m_Started && b.isActiveAndEnabled)
                    {
                        Call(Loop(b).m_Update);
                    }
                }
                Scheduler.ResumeUpdatePhase();

                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.m_Started && b.isActiveAndEnabled)
                    {
                        Call(Loop(b).m_LateUpdate);
                    }
                }
                // one GUI pass per frame (Unity's repaint event)
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.m_Started && b.isActiveAndEnabled)
                    {
                        Call(Loop(b).m_OnGUI);
                    }
                }
                Scheduler.ResumeEndOfFramePhase();
                RunPendingDestroys();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        // Destroys every object, unloads the scene, clears timers, input, caches and log hooks; time back to 0.
        public static void Reset()
        {
            for (int round = 0; round < 8 && s_Objects.Count > 0; round++)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.transform.m_Parent == null)
                    {
                        go.DestroyInternal();
                    }
                }
                s_Objects.RemoveAll(go => go.m_Destroyed);
            }
            s_Objects.Clear();
            s_PendingDestroy.Clear();
            Lifecycle.s_PendingStart.Clear();
            Scheduler.Clear();
            s_AssetDepth = 0;
            s_AssetBuilt = null;
            SceneManager.ResetState();
            Resources.ClearCache();
            AssetBundle.ResetState();
            Time.ResetState();
            Input.ResetState();
            PlayerPrefs.Unload();
            Application.ResetState();
            QuitRequested = false;
            Resetting?.Invoke();
        }

        // Other parts of the stand-in clear their own static state here.
        internal static event Action Resetting;

        private static void Call(Action a)
        {
            if (a == null)
            {
                return;
            }
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static MonoBehaviour Loop(MonoBehaviour b)
        {
            if (!b.m_LoopResolved)
            {
                b.m_LoopResolved = true;
                b.m_Update = Messages.LoopDelegate(b, "Update");
                b.m_LateUpdate = Messages.LoopDelegate(b, "LateUpdate");
                b.m_FixedUpdate = Messages.LoopDelegate(b, "FixedUpdate");
                b.m_OnGUI = Messages.LoopDelegate(b, "OnGUI");
            }
            return b;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        internal static List<GameObject> LiveObjects()
        {
            return s_Objects;
        }

        internal static bool BuildingAsset
        {
            get { return s_AssetDepth > 0; }
        }

        internal static void Register(GameObject go)
        {
            if (go.m_IsAsset)
            {
                if (s_AssetBuilt != null)
                {
                    s_AssetBuilt.Add(go);
                }
                return;
            }
            go.m_Registered = true;
            s_Objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            if (go.m_Registered)
            {
                go.m_Registered = false;
                s_Objects.RemoveAll(o => ReferenceEquals(o, go));
            }
        }

        // Builds objects that stay out of the scene (prefabs, clones in the making); returns what build returned.
        internal static T BuildAsset<T>(Func<T> build)
        {
            List<GameObject> saved = s_AssetBuilt;
            s_AssetBuilt = null;
            s_AssetDepth++;
            try
            {
                return build();
            }
            finally
            {
                s_AssetDepth--;
                s_AssetBuilt = saved;
            }
        }

        // A copy made while a scene is being built joins that scene.
        internal static void NoteBuilt(GameObject go)
        {
            if (s_AssetBuilt != null)
            {
                s_AssetBuilt.Add(go);
            }
        }

        // Builds objects with no lifecycle calls, then puts every root made into the scene and wakes them.
        internal static void BuildScene(Action build)
        {
            List<GameObject> saved = s_AssetBuilt;
            List<GameObject> made = new List<GameObject>();
            s_AssetBuilt = made;
            s_AssetDepth++;
            try
            {
                build();
            }
            finally
            {
                s_AssetDepth--;
                s_AssetBuilt = saved;
            }
            foreach (GameObject go in made)
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null)
                {
                    MakeLiveTree(go, true);
                }
            }
        }

        // Turns an asset tree into scene objects; wakes them if active.
        internal static void MakeLiveTree(GameObject root, bool wake)
        {
            foreach (Transform t in root.transform.SelfAndDescendants())
            {
                GameObject go = t.m_GameObject;
                if (go.m_IsAsset)
                {
                    go.m_IsAsset = false;
                    Register(go);
                }
            }
            if (wake && root.activeInHierarchy)
            {
                Lifecycle.HierarchyActivated(root);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            GameObject go = obj as GameObject;
            if (go != null && go.m_IsAsset || obj is Component && ((Component)obj).m_GameObject != null && ((Component)obj).m_GameObject.m_IsAsset)
            {
                // Unity refuses to destroy assets with Destroy
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj.m_Destroyed)
            {
                obj.DestroyInternal();
            }
        }

        private static void RunPendingDestroys()
        {
            foreach (KeyValuePair<Object, float> p in s_PendingDestroy.ToArray())
            {
                if (p.Value <= Time.time)
                {
                    s_PendingDestroy.Remove(p);
                    DestroyNow(p.Key);
                }
            }
        }

        // Destroys the scene objects not kept by DontDestroyOnLoad (scene change).
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
                {
                    go.DestroyInternal();
                }
            }
        }
    }
}
