/*
 * Renders a depth pass each frame from the match's main camera viewpoint into a screen-sized
 * render texture and feeds it to every material on this object's mesh as _DepthTexture. Start
 * builds a child camera that sees only layer 12, clears to black and draws into that texture.
 * Update copies the main camera pose and renders with the replacement shader. OnDestroy frees the
 * texture and the material instances.
 */
using UnityEngine;
using TsiU;
using Game;

public class BallNetEffect : MonoBehaviour {
    private Camera depthCamera;
    private Shader depthShader;
    private RenderTexture depthTexture;
    public MeshRenderer mesh;

    // Use this for initialization
    void Start () {
        GameObject depthcam = new GameObject("depthcamera");
        depthcam.transform.parent = transform;
        depthShader = Shader.Find("Custom/DepthPass");

        depthCamera = depthcam.AddComponent<Camera>();
        mesh = this.GetComponent<MeshRenderer>();

        depthTexture = new RenderTexture(Screen.width, Screen.height, 16);
      
        foreach (Material mat in mesh.materials)
        {
            mat.SetTexture("_DepthTexture", depthTexture);
        }
        depthCamera.cullingMask = 1 << 12;
        depthCamera.clearFlags = CameraClearFlags.SolidColor;
        depthCamera.backgroundColor = Color.black;
        depthCamera.targetTexture = depthTexture;
    }
	
	// Update is called once per frame
	void Update () {
        Camera cam = Singleton<MatchCameraManager>.Instance.MainCamera;
        
        if (cam == null) {
            return;
        }
        depthCamera.transform.position = cam.transform.position;
        depthCamera.transform.rotation = cam.transform.rotation;
        
        // With "RenderType" as the replacement tag, an object is drawn only if the replacement
        // shader has a subshader whose RenderType tag matches the object's own shader.
        depthCamera.RenderWithShader(depthShader, "RenderType");
        
    }

    void OnDestroy () {
        Destroy(depthTexture);
        // Renderer.materials hands out per-renderer material instances, so they are destroyed here
        // together with the texture.
        foreach (Material mat in mesh.materials)
        {
            Destroy(mat);
        }
    }
}
