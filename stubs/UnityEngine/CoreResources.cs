// Stand-in for UnityEngine's Resources, TextAsset, AssetBundle and AssetBundleManifest: assets read from files under EngineHost.ResourcesPath (text, `.prefab` descriptions, blank audio/texture placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset()
            : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        private static readonly string[] TextExt = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly string[] AudioExt = { ".wav", ".ogg", ".mp3", ".aif", ".aiff" };
        private static readonly string[] TextureExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif", ".exr", ".tif" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            foreach (string file in Candidates(path))
            {
                Object asset = LoadFile(file, systemTypeInstance);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        // Files whose name without extension matches the last part of path, best kind first.
        private static IEnumerable<string> Candidates(string path)
        {
            string norm = path.Replace('\\', '/').Trim('/');
            int slash = norm.LastIndexOf('/');
            string dirPart = slash < 0 ? "" : norm.Substring(0, slash);
            string leaf = slash < 0 ? norm : norm.Substring(slash + 1);
            string dir = Resolve(EngineHost.ResourcesPath, dirPart, true);
            if (dir == null)
            {
                return new string[0];
            }
            // A path that keeps its extension also matches here through the full file name, while
            // Unity's Resources.Load needs the extension left off and returns null when it is
            // given.
            return Directory.GetFiles(dir)
                .Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)
                    && (string.Equals(Path.GetFileNameWithoutExtension(f), leaf, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(Path.GetFileName(f), leaf, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(f => Rank(f))
                .ThenBy(f => f, StringComparer.Ordinal);
        }

        private static int Rank(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab")
            {
                return 0;
            }
            if (TextExt.Contains(ext))
            {
                return 1;
            }
            if (AudioExt.Contains(ext))
            {
                return 2;
            }
            if (TextureExt.Contains(ext))
            {
                return 3;
            }
            return 4;
        }

        // Walks a relative path case-insensitively, as Unity's asset names are.
        internal static string Resolve(string root, string relative, bool directory)
        {
            if (root == null || !Directory.Exists(root))
            {
                return null;
            }
            string current = root;
            string[] parts = relative.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                string exact = Path.Combine(current, parts[i]);
                if (!last || directory ? Directory.Exists(exact) : File.Exists(exact))
                {
                    current = exact;
                    continue;
                }
                IEnumerable<string> entries = !last || directory ? Directory.GetDirectories(current) : Directory.GetFiles(current);
                string match = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
                if (match == null)
                {
                    return null;
                }
                current = match;
            }
            return current;
        }

        internal static Object LoadFile(string file, Type type)
        {
            Object asset;
            string key = Path.GetFullPath(file);
            if (!s_Cache.TryGetValue(key, out asset))
            {
                asset = Read(file);
                if (asset != null)
                {
                    s_Cache[key] = asset;
                }
            }
            if (asset == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            // Load<SomeComponent>("prefab") gives the component on the prefab's root
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return null;
        }

        private static Object Read(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset = null;
            if (ext == ".prefab")
            {
                if (EngineHost.PrefabLoader == null)
                {
                    Debug.LogWarning("No prefab loader for " + file);
                    return null;
                }
                asset = EngineHost.BuildAsset(() => EngineHost.PrefabLoader(file));
            }
            else if (ext == ".controller")
            {
                // A .controller file gives an empty RuntimeAnimatorController here, while Unity
                // loads the controller's contents.
                asset = new RuntimeAnimatorController();
            }
            else if (AudioExt.Contains(ext))
            {
                // Audio gives a silent clip sized from the WAV header here, unlike Unity, which
                // decodes the sound data.
                asset = BlankClip(file, name);
            }
            else if (TextureExt.Contains(ext))
            {
                // Images give a new Texture2D sized from the PNG header here, unlike Unity, which
                // loads the file's pixels.
                asset = BlankTexture(file);
            }
            else
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return asset;
        }

        // A silent clip of the file's length when it is a WAV, else one second.
        private static AudioClip BlankClip(string file, string name)
        {
            int channels = 1;
            int frequency = 44100;
            int samples = frequency;
            try
            {
                byte[] b = File.ReadAllBytes(file);
                if (b.Length >= 44 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF" && Encoding.ASCII.GetString(b, 8, 4) == "WAVE")
                {
                    channels = Math.Max(1, (int)BitConverter.ToInt16(b, 22));
                    frequency = Math.Max(1, BitConverter.ToInt32(b, 24));
                    int bits = Math.Max(8, (int)BitConverter.ToInt16(b, 34));
                    int dataSize = BitConverter.ToInt32(b, 40);
                    samples = Math.Max(1, dataSize / (channels * bits / 8));
                }
            }
            catch (Exception)
            {
            }
            return AudioClip.Create(name, samples, channels, frequency, false);
        }

        // A blank texture of the PNG's size when the header says it, else 2x2.
        private static Texture2D BlankTexture(string file)
        {
            int w = 2;
            int h = 2;
            try
            {
                byte[] b = File.ReadAllBytes(file);
                if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                {
                    w = Math.Max(1, (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19]);
                    h = Math.Max(1, (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
                }
            }
            catch (Exception)
            {
            }
            return new Texture2D(w, h);
        }
    }

    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();

        private string m_Folder;

        public static AssetBundle LoadFromFile(string path)
        {
            // No bundle file is opened, so even a path that does not exist gives a bundle here,
            // while Unity's LoadFromFile reads the file and returns null when it cannot.
            AssetBundle b = new AssetBundle();
            b.name = Path.GetFileName(path ?? "");
            // a bundle at ".../gameassets/<folder>/<name>" holds the assets of that folder under the resources root
            string p = (path ?? "").Replace('\\', '/');
            int at = p.LastIndexOf("/gameassets/", StringComparison.OrdinalIgnoreCase);
            b.m_Folder = at < 0 ? null : Path.GetDirectoryName(p.Substring(at + 12)).Replace('\\', '/');
            s_Loaded.Add(b);
            return b;
        }

        internal static void ResetState()
        {
            s_Loaded.Clear();
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        // Bundles are plain: an asset is looked up in the bundle's folder, then like Resources.Load, then by file name anywhere under the resources root.
        public Object LoadAsset(string name, Type type)
        {
            if (string.Equals(name, "assetbundlemanifest", StringComparison.OrdinalIgnoreCase) && type.IsAssignableFrom(typeof(AssetBundleManifest)))
            {
                return new AssetBundleManifest();
            }
            Object o = m_Folder != null ? Resources.Load(m_Folder.Length > 0 ? m_Folder + "/" + name : name, type) : null;
            o = o ?? Resources.Load(name, type);
            if (o != null)
            {
                return o;
            }
            string root = EngineHost.ResourcesPath;
            if (!Directory.Exists(root))
            {
                return null;
            }
            string leaf = Path.GetFileNameWithoutExtension(name);
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (!file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) && string.Equals(Path.GetFileNameWithoutExtension(file), leaf, StringComparison.OrdinalIgnoreCase))
                {
                    o = Resources.LoadFile(file, type);
                    if (o != null)
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        public string[] GetAllAssetNames()
        {
            string root = EngineHost.ResourcesPath;
            if (!Directory.Exists(root))
            {
                return new string[0];
            }
            // Lists every file under the resources root here, not only the assets built into this
            // bundle as in Unity.
            return Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                .Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                .Select(f => f.Substring(root.Length).TrimStart('/', '\\').Replace('\\', '/').ToLowerInvariant())
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToArray();
        }
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName)
        {
            // Always empty here, while Unity returns the dependencies recorded for the named
            // bundle.
            return new string[0];
        }
    }
}
