// Stand-in for UnityEngine's audio (AudioClip holding real samples, AudioSource playing by the game clock, Microphone with one silent device); nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] m_SampleData = new float[0];
        int m_DataOwner;
        int m_Samples;
        int m_Channels = 1;
        int m_Frequency = 44100;

        public AudioClip()
        {
        }

        // A copy made by Instantiate gets its own samples.
        float[] Data
        {
            get
            {
                if (m_DataOwner != GetInstanceID())
                {
                    m_SampleData = (float[])m_SampleData.Clone();
                    m_DataOwner = GetInstanceID();
                }
                return m_SampleData;
            }
            set
            {
                m_SampleData = value;
                m_DataOwner = GetInstanceID();
            }
        }

        // samples counts frames (one value per channel each); the data holds samples * channels floats.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0)
            {
                throw new ArgumentException("Length of created clip, channels and frequency must be larger than 0.");
            }
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Samples = lengthSamples;
            clip.m_Channels = channels;
            clip.m_Frequency = frequency;
            clip.Data = new float[lengthSamples * channels];
            return clip;
        }

        [Obsolete("The _3D argument of AudioClip is deprecated. Use the spatialBlend property of AudioSource instead to morph between 2D and 3D playback.")]
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream);
        }

        public int samples { get { return m_Samples; } }
        public int channels { get { return m_Channels; } }
        public int frequency { get { return m_Frequency; } }
        public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }

        // Reads data.Length values from frame offsetSamples on, wrapping round the end of the clip.
        public bool GetData(float[] data, int offsetSamples)
        {
            if (Data.Length == 0)
            {
                return false;
            }
            int start = Wrap(offsetSamples * m_Channels);
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Data[(start + i) % Data.Length];
            }
            return true;
        }

        // Writes data from frame offsetSamples on, wrapping round the end of the clip.
        public bool SetData(float[] data, int offsetSamples)
        {
            if (Data.Length == 0)
            {
                return false;
            }
            int start = Wrap(offsetSamples * m_Channels);
            int count = Math.Min(data.Length, Data.Length);
            for (int i = 0; i < count; i++)
            {
                Data[(start + i) % Data.Length] = data[i];
            }
            return true;
        }

        int Wrap(int index)
        {
            index %= Data.Length;
            return index < 0 ? index + Data.Length : index;
        }

        internal void Silence(int fromFrame, int toFrame)
        {
            for (int f = fromFrame; f < toFrame; f++)
            {
                int frame = f % m_Samples;
                for (int c = 0; c < m_Channels; c++)
                {
                    Data[frame * m_Channels + c] = 0f;
                }
            }
        }
    }

    // Playback is followed on the game clock (Time.time): a clip plays for its length divided by the pitch.
    public sealed class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        bool m_Playing;
        bool m_Paused;
        float m_StartClock;     // Time.time when the clip position was last anchored
        float m_StartPosition;  // clip position in seconds at that time
        float m_OneShotEnd = float.NegativeInfinity;
        float m_Volume = 1f;
        float m_Pitch = 1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (m_Clip != value)
                {
                    m_Clip = value;
                    m_Playing = false;
                    m_Paused = false;
                    m_StartPosition = 0f;
                }
            }
        }

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get; set; }
        public int priority { get; set; } = 128;

        public float pitch
        {
            get { return m_Pitch; }
            set
            {
                Refresh();
                m_StartPosition = Position;
                m_StartClock = Now;
                m_Pitch = value;
            }
        }

        static float Now { get { return Time.time; } }

        float ClipLength { get { return m_Clip != null ? m_Clip.length : 0f; } }

        // Seconds into the clip, unwrapped.
        float Position
        {
            get { return m_Playing && !m_Paused ? m_StartPosition + (Now - m_StartClock) * m_Pitch : m_StartPosition; }
        }

        // A non-looping clip that has played out stops, back at its start.
        void Refresh()
        {
            if (m_Playing && !m_Paused && (m_Clip == null || (!loop && Position >= ClipLength)))
            {
                m_Playing = false;
                m_StartPosition = 0f;
            }
        }

        public bool isPlaying
        {
            get
            {
                Refresh();
                if (!isActiveAndEnabled)
                {
                    return false;
                }
                return (m_Playing && !m_Paused && ClipLength > 0f) || Now < m_OneShotEnd;
            }
        }

        public float time
        {
            get
            {
                Refresh();
                float len = ClipLength;
                return len > 0f ? Mathf.Repeat(Position, len) : 0f;
            }
            set
            {
                Refresh();
                m_StartPosition = Math.Max(0f, value);
                m_StartClock = Now;
            }
        }

        public int timeSamples
        {
            get { return m_Clip != null ? Math.Min((int)(time * m_Clip.frequency), Math.Max(0, m_Clip.samples - 1)) : 0; }
            set { time = m_Clip != null && m_Clip.frequency > 0 ? (float)value / m_Clip.frequency : 0f; }
        }

        // Resumes a paused clip, restarts a playing one, otherwise plays from the set time (0 after Stop).
        public void Play()
        {
            Refresh();
            if (m_Clip == null)
            {
                return;
            }
            if (!m_Paused)
            {
                if (m_Playing || m_StartPosition >= ClipLength)
                {
                    m_StartPosition = 0f;
                }
            }
            m_StartClock = Now;
            m_Playing = true;
            m_Paused = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // The volumeScale argument is ignored here, whereas Unity scales the one-shot's
            // loudness by it.
            if (clip == null || m_Pitch <= 0f)
            {
                return;
            }
            m_OneShotEnd = Math.Max(m_OneShotEnd, Now + clip.length / m_Pitch);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_StartPosition = 0f;
            m_OneShotEnd = float.NegativeInfinity;
        }
    }

    // One input device, "Microphone", that records silence: the clip's frames are zeroed as game time passes.
    public sealed class Microphone
    {
        const string DeviceName = "Microphone";

        static AudioClip s_Clip;
        static bool s_Loop;
        static float s_StartClock;
        static int s_Written;       // frames recorded so far (not wrapped)
        static bool s_Recording;

        public static string[] devices { get { return new[] { DeviceName }; } }

        static bool IsDevice(string deviceName)
        {
            return string.IsNullOrEmpty(deviceName) || deviceName == DeviceName;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (!IsDevice(deviceName))
            {
                Debug.LogError("Starting microphone failed. Unknown device \"" + deviceName + "\"");
                return null;
            }
            if (lengthSec <= 0 || frequency <= 0)
            {
                Debug.LogError("Length of recording must be greater than zero seconds and frequency above zero");
                return null;
            }
            s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            s_Loop = loop;
            s_StartClock = Time.time;
            s_Written = 0;
            s_Recording = true;
            return s_Clip;
        }

        static void Advance()
        {
            if (!s_Recording || s_Clip == null)
            {
                return;
            }
            // A hundredth of a frame of slack keeps float clock noise from losing a frame.
            int target = (int)Math.Floor((double)(Time.time - s_StartClock) * s_Clip.frequency + 0.01);
            if (!s_Loop && target >= s_Clip.samples)
            {
                target = s_Clip.samples;
            }
            if (target > s_Written)
            {
                int from = Math.Max(s_Written, target - s_Clip.samples);
                s_Clip.Silence(from, target);
                s_Written = target;
            }
            if (!s_Loop && s_Written >= s_Clip.samples)
            {
                s_Recording = false;
            }
        }

        public static void End(string deviceName)
        {
            if (IsDevice(deviceName))
            {
                Advance();
                s_Recording = false;
            }
        }

        public static bool IsRecording(string deviceName)
        {
            if (!IsDevice(deviceName))
            {
                return false;
            }
            Advance();
            return s_Recording;
        }

        // The frame the recording writes next, within the clip.
        public static int GetPosition(string deviceName)
        {
            if (!IsDevice(deviceName) || s_Clip == null)
            {
                return 0;
            }
            Advance();
            if (!s_Recording)
            {
                return 0;
            }
            return s_Written % s_Clip.samples;
        }
    }
}
