/*
 * Renders mCamera into a screen-sized RenderTexture with a 24-bit depth buffer, clears it to
 * BackColor, and shows it on the UITexture that this object must carry.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class CameraUITexture : MonoBehaviour {
    public Color BackColor = new Color(0, 0, 0, 0);     // 背景颜色
    public Camera mCamera = null;                       // 摄像机

    private UITexture texture;
    private RenderTexture render;                       // 摄像机当前的渲染纹理

    void Start () 
    {
        texture = GetComponent<UITexture>();
        if (mCamera == null)
            return;

        mCamera.clearFlags = CameraClearFlags.SolidColor;
        mCamera.backgroundColor = BackColor;

        // SetCamera reruns Start, so this frees the texture from the previous run before a new one
        // replaces it.
        Destroy(render);
        render = new RenderTexture(Screen.width, Screen.height, 24);
        mCamera.targetTexture = render;

        texture.mainTexture = render;
    }

    public void SetCamera(Camera camera)
    {
        this.mCamera = camera;
        this.Start();
    }

    void OnDestroy()
    {
        Destroy(render);
    }
}
