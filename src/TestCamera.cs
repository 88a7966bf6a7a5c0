/*
 * Sets up a fixed match camera by adding an MCamera0 component at start. It mirrors the configured
 * position, yaw and X/Z bounds to the other side of the pitch, then copies every tuning value onto
 * that component. The copy happens once in Start, so changes made to these fields at run time do
 * not reach MCamera0. Update and OnGUI do nothing.
 */
using UnityEngine;
using Game.Cameras;


/// <summary>
/// 固定相机。
/// 左右2ge点的偏移值。固定值在这里计算。
/// </summary>
public class TestCamera : MonoBehaviour
{
    /// <summary>
    /// 玩家
    /// </summary>
    public Transform player;

    /// <summary>
    /// 足球
    /// </summary>
    public Transform ball;

    /// <summary>
    /// 屏幕的分辨率调整
    /// </summary>
    public Rect CameraRect = new Rect(0.20f, 0.30f, 0.60f, 0.40f);

    /// <summary>
    /// 相机的起始坐标
    /// </summary>
    public Vector3 originPos = new Vector3(16.5f, 9.5f, 38);

    /// <summary>
    /// 相机的旋转角度
    /// </summary>
    public Vector3 originR = new Vector3(30, 180, 0);

    /// <summary>
    /// 横向间隔
    /// </summary>
    public float deltaX = 0.2f - 0.05f;

    /// <summary>
    /// 高度
    /// </summary>
    public float StartX = 5;

    /// <summary>
    /// 纵深间隔
    /// </summary>
    public float deltaZ = -0.3f;

    /// <summary>
    /// 纵深起始高度
    /// </summary>
    public float StartZ = 3;

    /// <summary>
    /// 最低角度
    /// </summary>
    public float MinRZ = 25;

    /// <summary>
    /// 纵深间隔a 靠近底线
    /// </summary>
    public float Za = 1.5f;

    /// <summary>
    /// 纵深间隔b 靠近中线
    /// </summary>
    public float Zb = 0.3f;

    /// <summary>
    /// 横向间隔 a 底线的间隔
    /// </summary>
    public float Xa = 0.5f;

    /// <summary>
    /// 横向间隔 b 中圈的间隔
    /// </summary>
    public float Xb = 0.5f;

    /// <summary>
    /// Z方向最大边界值
    /// </summary>
    public float Zmax = 56f;

    /// <summary>
    /// Z方向最小边界值
    /// </summary>
    public float Zmin = 25f;

    /// <summary>
    /// X方向最大边界值
    /// </summary>
    public float Xmax = 25f;

    /// <summary>
    /// X方向最小边界值
    /// </summary>
    public float Xmin = 6f;

    /// <summary>
    /// 视野大小
    /// </summary>
    public float fov = 30;

    /// <summary>
    /// yaw
    /// </summary>
    public float xspeed = 0.1f;

    /// <summary>
    /// pitch
    /// </summary>
    public float yspeed = 0.1f;

    public bool enableAdjustCameraY = true;
    public bool enableAdjustCameraR = true;
    public bool enableAdjustXZ = true;
    public bool enableAdjust = true;

    /// <summary>
    /// Created in Start and assigned nowhere else.
    /// </summary>
    MCamera0 camera0;

    void Start()
    {
        Debug.Log("TestCamera");
        camera0 = gameObject.AddComponent<MCamera0>();
        camera0.Init(player, ball);
        camera0.side = AttackSide.Right;
        // GoHome runs before the copies below, so MCamera0 receives the mirrored originPos,
        // originR and bounds rather than the inspector values.
        GoHome();

        camera0.fov = fov;
        camera0.CameraRect = CameraRect;

        camera0.originPos = originPos;
        camera0.originR = originR;

        camera0.deltaX = deltaX;
        camera0.StartX = StartX;

        camera0.deltaZ = deltaZ;
        camera0.StartZ = StartZ;

        camera0.MinRZ = MinRZ;

        camera0.Za = Za;
        camera0.Zb = Zb;

        camera0.Xa = Xa;
        camera0.Xb = Xb;

        camera0.Zmax = Zmax;
        camera0.Zmin = Zmin;

        camera0.Xmax = Xmax;
        camera0.Xmin = Xmin;

        camera0.xspeed = xspeed;
        camera0.yspeed = yspeed;
    }

    /// <summary>
    /// 如果要让另外一个队基本对数字的第一项。
    /// </summary>
    void GoHome()
    {
        // Mirrors depth across the pitch length: a position at distance z from one end becomes
        // that far from the other end.
        originPos.z = MatchUtil.FieldSize.y - originPos.z;
        // Turns the camera round to face the other way; the default 180 becomes 360.
        originR.y += 180;

        // The old minimum is saved because Zmin is overwritten before Zmax is computed. Mirroring
        // swaps the roles, so with the defaults the new Zmin is FieldSize.y - 56 and the new Zmax
        // is FieldSize.y - 25, which keeps min below max.
        float oldZmin = Zmin;
        Zmin = MatchUtil.FieldSize.y - Zmax;
        Zmax = MatchUtil.FieldSize.y - oldZmin;

        // Same mirroring across the pitch width: with the defaults Xmin becomes FieldSize.x - 25
        // and Xmax becomes FieldSize.x - 6.
        float oldXmin = Xmin;
        Xmin = MatchUtil.FieldSize.x - Xmax;
        Xmax = MatchUtil.FieldSize.x - oldXmin;
    }

    void Update()
    {
    }

    void OnGUI()
    {
    }
}
