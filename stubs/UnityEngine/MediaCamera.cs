// Stand-in for UnityEngine's Camera: holds its settings and projects with a real pinhole (or orthographic) model from its transform; renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3
    }

    public class Camera : Behaviour
    {
        float m_FieldOfView = 60f;
        float m_NearClipPlane = 0.3f;
        float m_Aspect = -1f;
        Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public RenderTexture targetTexture { get; set; }

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h);
            }
            set
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                m_Rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        // Width over height of the viewport unless set explicitly.
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f)
                {
                    return m_Aspect;
                }
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
            set { m_Aspect = value; }
        }

        // The first enabled, active camera tagged "MainCamera"; failing that, one named so, then the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera[] cams = allCameras;
                foreach (Camera c in cams)
                {
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                foreach (Camera c in cams)
                {
                    if (c.gameObject.name == "Main Camera" || c.gameObject.name == "MainCamera")
                    {
                        return c;
                    }
                }
                // Unity stops after the tag search and returns null when no enabled camera is
                // tagged "MainCamera"; the name and first-camera fallbacks exist only in this
                // stub.
                return cams.Length > 0 ? cams[0] : null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> result = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled)
                    {
                        result.Add(c);
                    }
                }
                result.Sort((a, b) => a.depth.CompareTo(b.depth));
                return result.ToArray();
            }
        }

        // Half extents of the view at distance 1 (perspective) or in world units (orthographic).
        void HalfExtents(out float halfW, out float halfH)
        {
            if (orthographic)
            {
                halfH = orthographicSize;
            }
            else
            {
                halfH = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            }
            halfW = halfH * aspect;
        }

        // Viewport: (0,0) bottom left, (1,1) top right, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfW;
            float halfH;
            HalfExtents(out halfW, out halfH);
            float d = orthographic ? 1f : local.z;
            return new Vector3(0.5f + 0.5f * local.x / (d * halfW), 0.5f + 0.5f * local.y / (d * halfH), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float halfW;
            float halfH;
            HalfExtents(out halfW, out halfH);
            float d = orthographic ? 1f : position.z;
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW * d, (position.y - 0.5f) * 2f * halfH * d, position.z);
            return t.position + t.rotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        // A ray from the near plane through the viewport point.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
            Vector3 direction = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        /// <summary>
        /// The body is empty, so nothing is rendered, unlike Unity, which renders the camera's view
        /// with the replacement shader.
        /// </summary>
        public void RenderWithShader(Shader shader, string replacementTag)
        {
        }
    }
}
