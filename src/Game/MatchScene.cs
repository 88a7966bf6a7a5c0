/*
 * Runs the match scene's visual feedback: it shows or hides the stadium objects for each side,
 * places the attack and defend arrows and the pass-target markers, and spawns short effects on
 * players when match events arrive. Init creates the persistent effect instances and subscribes
 * the event handlers. It does this only while HomeObj is null, so it happens once until Clear
 * resets it. Each call to Init then re-orients the arrows for the current side. Update is driven
 * every playing frame and moves the defend arrow. It also counts down the pass-marker timers that
 * the two Show*Point handlers set. Clear destroys the persistent instances so the next Init
 * rebuilds them.
 */
using System.Collections;
using UnityEngine;
using GCore;
namespace Game
{
    public class MatchScene : Singleton<MatchScene>
    {
        /// <summary>
        /// Filled by GameObject.Find, so any entry can be null when no object of that name exists;
        /// ShowBuilding skips null entries for that reason.
        /// </summary>
        private GameObject[] HomeObj;
        private GameObject[] AwayObj;
        private PlayerSector PlayerSectorObj;
        private GameObject DefendArrowObj;
        private GameObject AttackArrowObj;
        private GameObject ThroughPassObj;
        private GameObject LongPassObj;
        private DelayHideUtil SelectedObj;

        private Vector3 DefendOffset;
        private Vector3 AttackOffset;

        private static string SMOKENAME = "Fx/ftboll_smoke2";
        private static string SPEEDNAME = "Fx/ftboll_speed";
        private static string SECTORNAME = "Fx/PlayerSector";
        private static string ATTACKNAME = "Fx/ftboll_jt_01";
        private static string DEFENDNAME = "Fx/ftboll_jt_02";
        private static string THROUGHPASSNAME = "Fx/ftboll_jt_03";
        private static string LONGPASSNAME = "Fx/ftboll_glow_on";
        private static string SPEEDBUFF = "Fx/ftboll_speed2";
        private static string KEEPBALANCE = "Fx/ftboll_fangyu";
        private static string SelectedEffect = "Fx/ftboll_xuanzhong2";


        public void Init()
        {
            // HomeObj doubles as the first-run flag; Clear sets it back to null, which makes the
            // next Init recreate every instance and subscribe the handlers again.
            if (HomeObj == null)
            {
                GameObject obj0 = GameObject.Find("Box001_Home");
                GameObject obj1 = GameObject.Find("Box003_Home");
                GameObject obj2 = GameObject.Find("Box006_Home");
                HomeObj = new GameObject[] { obj0, obj1, obj2 };
                // AwayObj starts empty, so the away loops in ShowBuilding do nothing unless it is
                // filled elsewhere.
                AwayObj = new GameObject[0];
                PlayerSectorObj = ResMgr.Instance.GetObjInstance(SECTORNAME,0).AddComponent<PlayerSector>();
                DefendArrowObj = ResMgr.Instance.GetObjInstance(DEFENDNAME,0);
                AttackArrowObj = ResMgr.Instance.GetObjInstance(ATTACKNAME,0);
                ThroughPassObj = ResMgr.Instance.GetObjInstance(THROUGHPASSNAME,0);
                LongPassObj = ResMgr.Instance.GetObjInstance(LONGPASSNAME,0);
                SelectedObj = ResMgr.Instance.GetObjInstance(SelectedEffect,0).AddComponent<DelayHideUtil>();

                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.Pass, OnPass);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.Shoot, OnShoot);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.SlidingTackle, OnTackle);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.Dash, OnDash);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.SkillDribble, OnSkillDribble);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.AnimationChange, OnAnimChange);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.ShowThroughPassPoint, OnShowThroughPassPoint);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.ShowLongPassPoint, OnShowLongPassPoint);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.SpeedBuff, onSpeed);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.KeepBalance, OnBalance);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.Boost, OnBoost);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.ShootStart, OnShootStart);
            }
            PlayerSectorObj.StartLogic();
            AttackArrowObj.SetActive(false);
            DefendArrowObj.SetActive(false);
            LongPassObj.SetActive(false);
            ThroughPassObj.SetActive(false);
            // The side flips both the arrow yaw and the sign of the offsets. Example: at home with
            // the self player at (0,0,10), the attack arrow sits at (0,0,15) and the defend arrow
            // at (0,0,5).
            if (MatchData.Instance.IsHome)
            {
                AttackArrowObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                DefendArrowObj.transform.rotation = Quaternion.Euler(0, 180, 0);
                DefendOffset = new Vector3(0, 0, -5);
                AttackOffset = new Vector3(0, 0, 5);
            }
            else 
            {
                AttackArrowObj.transform.rotation = Quaternion.Euler(0, 0, 0);
                DefendArrowObj.transform.rotation = Quaternion.Euler(0, 0, 0);
                DefendOffset = new Vector3(0, 0, 5);
                AttackOffset = new Vector3(0, 0, -5);
            }
            // On the home side the home objects are hidden and the away ones shown; away play does
            // the reverse.
            ShowBuilding(MatchData.Instance.IsHome);
            // Must come after the offsets above are set, because ShowAttackArrow places the arrow
            // with AttackOffset.
            ShowAttackArrow();
        }

        /// <summary>
        /// val0 is the player id and val1 equal to 1 turns the boost effect on; any other value
        /// passes false.
        /// </summary>
        private void OnBoost(MatchEventData data)
        {
            MatchPlayer p = MatchPlayerManager.Instance.GetPlayer(data.val0);
            p.GetComponent<MatchPlayerEffect>().PlayBoost(data.val1 == 1);
        }

        private void OnCurvedShoot(MatchEventData data)
        {
            if (Ball.instance == null)
                return;
            Ball.instance.StartShoot();
        }

        private void OnBalance(MatchEventData data)
        {
            PlayKeepBalance(data);
        }

        private void onSpeed(MatchEventData data)
        {
            PlaySpeedBuff(data);
        }

        public void ShowBuilding(bool ishome)//当前主队换位置
        {
            if (ishome)
            {
                foreach (var one in HomeObj)
                {
                    if (one == null)
                        continue;
                    one.SetActive(false);
                }
                foreach (var one in AwayObj)
                {
                    if (one == null)
                        continue;
                    one.SetActive(true);
                }
            }
            else
            {
                foreach (var one in HomeObj)
                {
                    if (one == null)
                        continue;
                    one.SetActive(true);
                }
                foreach (var one in AwayObj)
                {
                    if (one == null)
                        continue;
                    one.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The defend arrow shows only while MatchUtil.InBeattack holds and the mode is not
        /// Tutorial. Each frame it is moved to self position plus DefendOffset, so it follows the
        /// player.
        /// </summary>
        public void Update(float gameTime, float deltaTime)
        {
            if (MatchUtil.InBeattack())
            {
                DefendArrowObj.SetActive(MatchData.CurrentMode != message.GameMode.Tutorial);
                Transform self = MatchPlayerManager.Instance.SelfPlayer.transform;
                DefendArrowObj.transform.position = self.position + DefendOffset;
            }
            else 
            {
                DefendArrowObj.SetActive(false);
            }
            // Timers are in seconds and are counted down with Unity's frame Time.deltaTime. A
            // marker stays active while its timer is positive and is hidden on the first frame it
            // reaches zero or below.
            if (showThroughPassTimer > 0)
            {
                showThroughPassTimer -= Time.deltaTime;
                ThroughPassObj.SetActive(true);
            }
            else 
            {
                ThroughPassObj.SetActive(false);
            }
            if (showLongPassTimer > 0)
            {
                showLongPassTimer -= Time.deltaTime;
                LongPassObj.SetActive(true);
            }
            else
            {
                LongPassObj.SetActive(false);
            }
        }
        public void UpdateSector(int playerid)
        {
            PlayerSectorObj.SetTargetID(playerid);
        }

        //===============Events=====================//

        private void OnPass(MatchEventData data)
        {
            Ball.instance.PlaySmokeStartEffect();
        }

        private void OnShoot(MatchEventData data)
        {	
            Ball.instance.PlaySmokeStartEffect();
            // val1 equal to 1 also starts the ball's shot on top of the smoke effect.
            if (data.val1 == 1)
            {
                if (Ball.instance == null)
                    return;
                Ball.instance.StartShoot();
            }              
        }

        private void OnTackle(MatchEventData data)
        {
        }

        private void OnDash(MatchEventData data)
        {
            PlayDash(data);
        }

        private void OnSkillDribble(MatchEventData data)
        {
            PlayDust(data);
        }

        private void OnAnimChange(MatchEventData data)
        {
            // val1 is looked up as an animation id. A null result means no type list, and nothing
            // is shown. Dust plays only when the list contains the Tackle name as a string.
            string[] types = ConfigManager.GetAnimationType(data.val1);
            if (types == null)
                return;
            if (System.Array.IndexOf(types, ActionHandleType.Tackle.ToString()) >= 0)
            {
                PlayDust(data);
            }
        }

        private void OnShootStart(MatchEventData data)
        {
            PlayDust(data);
        }

        private float showThroughPassTimer = 0;
        private float showLongPassTimer = 0;
        private void OnShowThroughPassPoint(MatchEventData data)
        {
            Debug.LogWarning(data.val1 + "   " + data.val0);
            // val0 is a duration in milliseconds, so 1500 gives 1.5 seconds. val1 is a packed
            // position decoded by Int2Position, and the marker is turned to face away from the
            // ball along the ball-to-target line.
            showThroughPassTimer = data.val0 / 1000f;		
            Vector3 pos = message.Protocal.Int2Position(data.val1);
            Vector3 dir = pos - Ball.instance.transform.position;
            ThroughPassObj.transform.position = pos;
            ThroughPassObj.transform.forward = dir.normalized;
        }

        private void OnShowLongPassPoint(MatchEventData data)
        {
            Debug.LogWarning(data.val1 + "   " + data.val0);
            // Same decoding as the through-pass marker, but two extra seconds are added, so 1500
            // keeps the long-pass marker up for 3.5 seconds.
            showLongPassTimer = data.val0 / 1000f + 2;		
            Vector3 pos = message.Protocal.Int2Position(data.val1);
            Vector3 dir = pos - Ball.instance.transform.position;
            LongPassObj.transform.position = pos;
            LongPassObj.transform.forward = dir.normalized;
        }


        private void PlayDust(MatchEventData data)
        {
            GameObject go = ResMgr.Instance.GetObjInstance(SMOKENAME,2);
            MatchPlayer p = MatchPlayerManager.Instance.GetPlayer(data.val0);
            // Placed once at the player's feet, raised 0.1 on y and facing the player's forward;
            // it does not follow the player afterwards.
            go.transform.position = p.transform.position + new Vector3(0, 0.1f, 0);
            go.transform.forward = p.transform.forward;
        }

        private void PlayDash(MatchEventData data)
        {
            GameObject go = ResMgr.Instance.GetObjInstance(SPEEDNAME,0.5f);
            MatchPlayer p = MatchPlayerManager.Instance.GetPlayer(data.val0);
            // Unlike the dust, the dash effect is bound to the player through a follow script, so
            // it moves with them.
            MatchUtil.BindFollowScript(go, p, true, true);
        }

        private void PlaySpeedBuff(MatchEventData data)
        {
            GameObject go = ResMgr.Instance.GetObjInstance(SPEEDBUFF, 3);
            MatchPlayer p = MatchPlayerManager.Instance.GetPlayer(data.val0);
            MatchUtil.BindFollowScript(go, p, true, false);
        }

        private void PlayKeepBalance(MatchEventData data)
        {
            GameObject go = ResMgr.Instance.GetObjInstance(KEEPBALANCE, 3);
            MatchPlayer p = MatchPlayerManager.Instance.GetPlayer(data.val0);
            go.transform.position = p.transform.position;
            // Parenting after positioning keeps the effect centred on the player and carries it
            // along as the player moves.
            go.transform.parent = p.transform;
        }

        public void PlaySelectedEffect(Vector3 pos)
        {
            // Restarts the named state on layer 0 from normalized time 0, so a repeated tap
            // replays the animation from its beginning.
            SelectedObj.GetComponent<Animator>().Play("ftboll_xuanzhong",0,0);
            // Keeps the tapped x and z but pins the height at 0.05, just above the ground.
            SelectedObj.transform.position = new Vector3(pos.x, 0.05f, pos.z);
            SelectedObj.Show(0.5f);
        }

        public void ShowAttackArrow()
        {
            AttackArrowObj.SetActive(MatchData.CurrentMode != message.GameMode.Tutorial);
            Transform self = MatchPlayerManager.Instance.SelfPlayer.transform;
            // The arrow is positioned only once here and does not track the player; the coroutine
            // below hides it after 2.5 seconds.
            AttackArrowObj.transform.position = self.position + AttackOffset;
            GameCenter.instance.StartCoroutine(HideAttackArrow());
        }

        IEnumerator HideAttackArrow()
        {
            yield return new WaitForSeconds(2.5f);
            // If Clear has destroyed the arrow before the wait ends, Unity's overloaded null check
            // reports it as null and the hide is skipped.
            if (AttackArrowObj != null)
                AttackArrowObj.SetActive(false);
        }
        /// <summary>
        /// Nulling HomeObj is what lets the next Init take its creation branch; the destroyed
        /// effect fields are simply replaced there.
        /// </summary>
        public void Clear()
        {
            HomeObj = null;
            AwayObj = null;
            Object.Destroy(PlayerSectorObj.gameObject);
            Object.Destroy(DefendArrowObj);
            Object.Destroy(AttackArrowObj);
            Object.Destroy(ThroughPassObj);
            Object.Destroy(LongPassObj);
            Object.Destroy(SelectedObj.gameObject);
        }

    }
}
