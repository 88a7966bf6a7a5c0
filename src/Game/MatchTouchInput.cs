/*
 * Turns mouse or first-finger input into click or slide gestures and sends them to GameModule, but
 * only while the match status is Playing. Update always records the pointer position first. A
 * mouse press or release is then handled and ends the frame; otherwise the first touch's phase is
 * checked. A press counts only when the hovered NGUI object is the one named "UI Root", so presses
 * that land on other UI are ignored. A release shorter than one pixel from the press becomes a
 * click, which raycasts to the ground and any player. A longer release becomes a slide, sent as a
 * flattened camera-relative direction plus a strength.
 */
using UnityEngine;

namespace Game
{
    public class MatchTouchInput : MonoBehaviour
    {
        public static Vector2 downPos = Vector2.zero;
        public static Vector2 upPos = Vector2.zero;
        public static Vector2 curPos = Vector2.zero;

        private GameModule gameModule;

        /// <summary>
        /// Horizontal ground plane at y=0 with an upward normal; click rays are intersected with it
        /// to get a world point.
        /// </summary>
        static Plane BallGround = new Plane(new Vector3(0, 1, 0), new Vector3(0, 0, 0));
        /// <summary>
        /// Bit mask for layer 8, used to detect player colliders under a click.
        /// </summary>
        static int BallerLayer = 1 << 8;
        //是否已经按下了
        public static bool isDown = false;

        void Start()
        {
            gameModule = Singleton<GameModule>.Instance;
        }

        void Update()
        {
            // Clearing isDown here means a press begun before play stopped produces no gesture
            // when it is released.
            if (Singleton<MatchManager>.Instance.currentStatus != MatchStatus.Playing)
            {
                isDown = false;
                return;
            }
            curPos = Input.mousePosition;  //记录鼠标当前位置
            
            if (Input.GetMouseButtonDown(0))
            {
                TouchDown(Input.mousePosition);
                return;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                TouchUp(Input.mousePosition);
                return;
            }
            // Touch is read only on frames without a mouse press or release edge, because those
            // branches return early.
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                curPos = touch.position;
                if (touch.phase == TouchPhase.Began)
                {
                    TouchDown(touch.position);
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    TouchUp(touch.position);
                }
            }
        }

        void TouchDown(Vector2 pos)
        {
            if (UICamera.hoveredObject.name != "UI Root") return;
            isDown = true;
            downPos = pos;
            NGUIButtonHandler.BtnDownTime = Time.time;
        }

        void TouchUp(Vector2 pos)
        {
            // A release without an accepted press, such as one that began over UI, is ignored.
            if (!isDown)
                return;
            isDown = false;
            upPos = pos;
            //单击一定距离类似单击约定距离为1
            if (Mathf.Abs((upPos - downPos).magnitude) < 1)
                ClickPos();
            else
                Slide();
            // Infinity marks that no press is in progress for NGUIButtonHandler.
            NGUIButtonHandler.BtnDownTime = Mathf.Infinity;   //清空记录鼠标按下时间
        }

        //点击地图某个点
        void ClickPos()
        {
            Transform cameraTrans = MatchCameraManager.Instance.MatchCamera.transform;
            Vector3 dirFromPlayer;
            MatchPlayer player;
            float distance;
            // The ray uses the press position, not the release position.
            var ray = Camera.main.ScreenPointToRay(downPos);
            // If the ray does not meet the ground plane, for example when it is parallel to it, no
            // click is sent.
            if (!BallGround.Raycast(ray, out distance))
                return;
            var arrowPoint = ray.GetPoint(distance);
            dirFromPlayer = arrowPoint - MatchPlayerManager.Instance.SelfPlayer.transform.position;
            RaycastHit hitInfo;
            // Triggers are included, up to 1000 units. A hit sends that player's id; otherwise -1
            // is sent and the ground marker is shown at the point.
            if (Physics.Raycast(ray, out hitInfo, 1000, BallerLayer, QueryTriggerInteraction.Collide))
            {
                player = hitInfo.collider.gameObject.GetComponent<MatchPlayer>();
                gameModule.SendUserTouch(message.GestureType.Click, arrowPoint, NGUIButtonHandler.Strength, player.PlayerID);
                player.GetComponent<MatchPlayerEffect>().PlaySelectedEffect();
            }
            else
            {
                gameModule.SendUserTouch(message.GestureType.Click, arrowPoint, NGUIButtonHandler.Strength, -1);
                Singleton<MatchScene>.Instance.PlaySelectedEffect(arrowPoint);
            }
                
        }

        void Slide()
        {
            Transform cameraTrans = MatchCameraManager.Instance.MatchCamera.transform;
            Vector2 slideDir = upPos - downPos; //向量移动(像素)
            //滑过的距离占屏幕比例
            Vector2 slideRate = new Vector2(slideDir.x / Screen.width, slideDir.y / Screen.height);
            Vector2 normalDir = slideDir.normalized;    //得到移动方向
            //滑动方向,从屏幕向量转到世界向量
            Vector3 dirVector = GCore.MathUnity.Vector3ZeroY(cameraTrans.right) * normalDir.x + GCore.MathUnity.Vector3ZeroY(cameraTrans.forward) * normalDir.y;   //指向屏幕向上方向
            gameModule.SendUserTouch(message.GestureType.Slide, dirVector.normalized, slideRate.magnitude, -1);     //处理长短力度
        }

    }
}
