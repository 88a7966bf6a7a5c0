// Stand-in for UnityEngine's Animator: keeps parameters and, per layer, the state last played or cross-faded to, whose time runs with the game clock; no poses are computed.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        internal int m_FullPath;
        internal int m_Name;
        internal float m_NormalizedTime;

        public int fullPathHash { get { return m_FullPath; } }
        public int shortNameHash { get { return m_Name; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
    }

    public class Animator : Behaviour
    {
        // Every state is taken to last this long, as no clips are loaded.
        internal const float StateLength = 1f;

        class LayerState
        {
            public int name;            // short name hash of the current state (0: none yet)
            public int fullPath;
            public float time;          // seconds into the current state
            public int nextName;        // cross-fade target, 0 when none
            public int nextFullPath;
            public float nextTime;
            public float fadeLeft;      // seconds left in the cross-fade
            public float weight;
        }

        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
        static readonly uint[] s_Crc = MakeCrcTable();

        // Runtime state; a copy made by Instantiate starts afresh, as a new animator does.
        class RuntimeState
        {
            public readonly Dictionary<int, float> floats = new Dictionary<int, float>();
            public readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
            public float clock = float.NaN;
        }

        RuntimeState m_State;
        int m_StateOwner;
        float m_Speed = 1f;

        RuntimeState State
        {
            get
            {
                if (m_State == null || m_StateOwner != GetInstanceID())
                {
                    m_State = new RuntimeState();
                    m_StateOwner = GetInstanceID();
                }
                return m_State;
            }
        }

        Dictionary<int, float> Floats { get { return State.floats; } }
        Dictionary<int, LayerState> Layers { get { return State.layers; } }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public bool isInitialized { get { return isActiveAndEnabled; } }
        public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public float speed
        {
            get { return m_Speed; }
            set
            {
                Sync();
                m_Speed = value;
            }
        }

        static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }

        // CRC-32 of the UTF-8 name; the names are remembered so Play(hash) can find its state again.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            int hash = (int)(crc ^ 0xFFFFFFFFu);
            lock (s_Names)
            {
                s_Names[hash] = name;
            }
            return hash;
        }

        static string LayerName(int layer)
        {
            return layer == 0 ? "Base Layer" : "Layer " + layer;
        }

        LayerState Layer(int layer)
        {
            // In Unity, a layer of -1 means the first layer that has the state; here any negative
            // layer always means layer 0, whichever states other layers hold.
            if (layer < 0)
            {
                layer = 0;
            }
            LayerState s;
            if (!Layers.TryGetValue(layer, out s))
            {
                s = new LayerState();
                s.weight = layer == 0 ? 1f : 0f;
                Layers[layer] = s;
            }
            return s;
        }

        // Catches the layers up with the game clock while the animator runs.
        void Sync()
        {
            float now = Time.time;
            RuntimeState st = State;
            if (float.IsNaN(st.clock) || !isActiveAndEnabled)
            {
                st.clock = now;
                return;
            }
            float dt = now - st.clock;
            st.clock = now;
            Advance(dt);
        }

        void Advance(float dt)
        {
            float step = dt * m_Speed;
            if (step == 0f)
            {
                return;
            }
            foreach (LayerState s in Layers.Values)
            {
                s.time += step;
                if (s.nextName != 0)
                {
                    s.nextTime += step;
                    s.fadeLeft -= step;
                    if (s.fadeLeft <= 0f)
                    {
                        s.name = s.nextName;
                        s.fullPath = s.nextFullPath;
                        s.time = s.nextTime;
                        s.nextName = 0;
                        s.nextFullPath = 0;
                    }
                }
            }
        }

        // Runs the animator by deltaTime at its speed, as Unity's manual update does.
        public void Update(float deltaTime)
        {
            Sync();
            Advance(deltaTime);
        }

        void Resolve(int stateHash, int layer, out int shortHash, out int fullHash)
        {
            string name;
            lock (s_Names)
            {
                s_Names.TryGetValue(stateHash, out name);
            }
            if (name == null)
            {
                shortHash = stateHash;
                fullHash = stateHash;
                return;
            }
            string prefix = LayerName(layer < 0 ? 0 : layer) + ".";
            if (name.StartsWith(prefix, StringComparison.Ordinal))
            {
                fullHash = stateHash;
                shortHash = StringToHash(name.Substring(prefix.Length));
            }
            else
            {
                shortHash = stateHash;
                fullHash = StringToHash(prefix + name);
            }
        }

        public void Play(string stateName)
        {
            Play(StringToHash(stateName), -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        // Without a normalizedTime a state already playing goes on; otherwise it starts there.
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            Sync();
            int shortHash;
            int fullHash;
            Resolve(stateNameHash, layer, out shortHash, out fullHash);
            // Any hash is accepted as a state here, because there is no controller to check it
            // against. Unity logs a warning and leaves the layer unchanged when the controller has
            // no such state.
            LayerState s = Layer(layer);
            bool same = s.name == shortHash && s.nextName == 0;
            s.nextName = 0;
            s.nextFullPath = 0;
            s.fadeLeft = 0f;
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (!same)
                {
                    s.time = 0f;
                }
            }
            else
            {
                s.time = normalizedTime * StateLength;
            }
            s.name = shortHash;
            s.fullPath = fullHash;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
        {
            CrossFade(StringToHash(stateName), normalizedTransitionDuration, layer, float.NegativeInfinity);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
            CrossFade(StringToHash(stateName), normalizedTransitionDuration, layer, normalizedTimeOffset);
        }

        // The transition lasts normalizedTransitionDuration of the current state's length; until it ends the
        // current state is the old one and the next state the target.
        public void CrossFade(int stateNameHash, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
            Sync();
            LayerState s = Layer(layer);
            float offset = float.IsNegativeInfinity(normalizedTimeOffset) ? 0f : normalizedTimeOffset * StateLength;
            if (s.name == 0 || normalizedTransitionDuration <= 0f)
            {
                Play(stateNameHash, layer, float.IsNegativeInfinity(normalizedTimeOffset) ? 0f : normalizedTimeOffset);
                return;
            }
            int shortHash;
            int fullHash;
            Resolve(stateNameHash, layer, out shortHash, out fullHash);
            s.nextName = shortHash;
            s.nextFullPath = fullHash;
            s.nextTime = offset;
            s.fadeLeft = normalizedTransitionDuration * StateLength;
        }

        public bool IsInTransition(int layerIndex)
        {
            Sync();
            return Layer(layerIndex).nextName != 0;
        }

        static AnimatorStateInfo Info(int shortHash, int fullHash, float time, float speed)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Name = shortHash;
            info.m_FullPath = fullHash;
            info.m_NormalizedTime = time / StateLength;
            return info;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Sync();
            LayerState s = Layer(layerIndex);
            return Info(s.name, s.fullPath, s.time, m_Speed);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            Sync();
            LayerState s = Layer(layerIndex);
            return s.nextName != 0 ? Info(s.nextName, s.nextFullPath, s.nextTime, m_Speed) : new AnimatorStateInfo();
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            // The weight is stored but nothing here reads it back or blends with it. In Unity a
            // layer's weight scales how much that layer contributes to the final pose.
            Layer(layerIndex).weight = weight;
        }

        /// <summary>
        /// Any name becomes a parameter here, and an unknown one reads back as 0. Unity warns when
        /// the controller does not define a parameter of that name.
        /// </summary>
        public void SetFloat(string name, float value) { Floats[StringToHash(name)] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }

        public float GetFloat(int id)
        {
            float v;
            return Floats.TryGetValue(id, out v) ? v : 0f;
        }
    }
}
