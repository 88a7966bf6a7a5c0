/*
 * Adds and drives the visual effects shown around one `MatchPlayer`. `Start` spawns a foot ring
 * (one of three prefabs, for self, teammate or opponent), plus run-boost, strength and selection
 * effects, and attaches them all to the player. For the local player only, `Update` turns the
 * ring's arrow to the player's facing, and tints the ring while an opponent is close. It also
 * hides the strength effect once the UI strength value drops to zero. The `StrengthStart`
 * subscription made in `Awake` is removed in `OnDestroy`.
 */
using TsiU;
using UnityEngine;

namespace Game
{
	public class MatchPlayerEffect : MonoBehaviour
	{
	    private MatchPlayer player;
		
		//脚下圈
		private static string SelfCircle0Effect = "Fx/ftboll_glow_1";
		private static string TeamCircleEffect = "Fx/ftboll_glow_4";
		private static string OpponentCircleEffect = "Fx/ftboll_glow_3";
		
		private GameObject PlayerSign;
		private GameObject BoostObj;
		private GameObject StrengthObj;
		//选中特效
		private static string SelectedEffect = "Fx/ftboll_xuanzhong1";
		private DelayHideUtil SelectedObj;
		//箭头，表示朝向
		private Transform PlayerSign_Arrow;
		
		private MeshRenderer[] PlayerRenders;
		/// <summary>
		/// Radius in world units within which an opponent switches the ring to `DISTURB`.
		/// </summary>
		private float WarnArea = 2.5f;
		/// <summary>
		/// `NORMAL` is used when no opponent is inside `WarnArea`, `DISTURB` when one is.
		/// </summary>
		private static Color NORMAL = new Color(0.53125f, 0.453125f, 0.0f, 0.60546875f);
		private static Color DISTURB = new Color(0.48046875f, 0.06640625f, 0.0f, 0.60546875f);
		//跑动特效
		private static string RunBoostEffect = "Fx/ftboll_speednew";
		//力量提示特效
		private static string StrengthEffect = "Fx/ftboll_strength";

		bool isSelf = false;
		void Awake()
		{
			player = GetComponent<MatchPlayer>();
			//监听力量事件
			Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.StrengthStart, OnStrengthStart);
		}

        void Start()
        {
			// Prevents spawning a second set of effects if `Start` runs again.
			if(PlayerSign != null)
				return;
            isSelf = false;
			if(Singleton<MatchData>.Instance.IsSelf(player.PlayerID))
			{
				PlayerSign = Singleton<ResMgr>.Instance.GetObjInstance(SelfCircle0Effect);
				// Only the local player's ring is searched for an `Arrow` child; for other players
				// `PlayerSign_Arrow` stays null.
				PlayerSign_Arrow = PlayerSign.transform.Find("Arrow");
				isSelf = true;
			}
			else if(Singleton<MatchData>.Instance.IsSelfTeam(player.PlayerID))
			{
				PlayerSign = Singleton<ResMgr>.Instance.GetObjInstance(TeamCircleEffect);
			}
			else
			{
				PlayerSign = Singleton<ResMgr>.Instance.GetObjInstance(OpponentCircleEffect);
			}
			PlayerRenders = PlayerSign.GetComponentsInChildren<MeshRenderer>();
			
			BoostObj = Singleton<ResMgr>.Instance.GetObjInstance(RunBoostEffect);
			
			StrengthObj = Singleton<ResMgr>.Instance.GetObjInstance(StrengthEffect);
			
			// `DelayHideUtil` is added to the selection effect so that `PlaySelectedEffect` can
			// show it for a set time.
			SelectedObj = Singleton<ResMgr>.Instance.GetObjInstance(SelectedEffect).AddComponent<DelayHideUtil>();
			
			MatchUtil.AttachEffect(transform, StrengthObj,new Vector3(0f, 0.9f, 0f));
			MatchUtil.AttachEffect(transform, BoostObj,new Vector3());
			MatchUtil.AttachEffect(transform, PlayerSign,new Vector3());
			MatchUtil.AttachEffect(transform, SelectedObj.gameObject,new Vector3(0f, 0.05f, 0f));
			PlayerSign.SetActive(true);
		}

        //力量进度开始的时候就激活力量进度条(UI界面调用)
		private void OnStrengthStart(MatchEventData data)
		{
			// `isSelf` is only set in `Start`, so an event arriving before `Start` is ignored.
			if(!isSelf)
				return;
            if (StrengthObj != null)
            {
                StrengthObj.SetActive(true);
            }
            else
            {
                Debuger.Log("---->>> error StrengthObj ==null ", LogColor.red);
            }
		}

		void Update()
		{
			UpdateSign();
			UpdateStrength();
		}

		void UpdateSign()
		{
			if(!isSelf)
				return;
			
			if(PlayerSign_Arrow!=null)
				PlayerSign_Arrow.forward = player.transform.forward;
			var PlayerList = TSingleton<MatchPlayerManager>.Instance.Players;
			// Teammates are skipped. The first opponent closer than 2.5 sets `DISTURB` and ends
			// the check; for example, an opponent 2.0 away turns the ring red, while one 3.0 away
			// leaves it at `NORMAL`.
			foreach(var p in PlayerList)
			{
				if(Singleton<MatchData>.Instance.IsSelfTeam(p.PlayerID))
					continue;
				float dist = Vector3.Distance(p.transform.position, this.transform.position);
				if(dist < WarnArea)
				{
					SetMatColor(DISTURB);
					return;
				}
			}
			SetMatColor(NORMAL);
		}

		void UpdateStrength()
		{
			if(!isSelf)
				return;
			// `StrengthObj` is used without a null check here, so this relies on `Start` having
			// spawned it.
			if(NGUIButtonHandler.Strength <= 0.0f)
				StrengthObj.SetActive(false);
		}

		void PlayEffect(string effectname, float lifetime)
		{
			// The effect is placed at the player's current position but not attached, so it does
			// not follow the player.
			var bef = Singleton<ResMgr>.Instance.GetObjInstance(effectname, lifetime);
			bef.transform.position = this.transform.position;
		}

		public void UpdatePlayerInfo()
		{
			PlayEffect("FX/ftboll_on", 0.6f);
		}
		
		public void PlayBoost(bool isplay)
		{
			if(BoostObj == null)
				return;
			BoostObj.SetActive(isplay);
		}
		
		public void PlaySelectedEffect()
		{
			SelectedObj.GetComponent<Animator>().Play("ftboll_xuanzhong",0,0);
			SelectedObj.Show(0.5f);
		}
		
		private void SetMatColor(Color c)
		{
			foreach(var r in PlayerRenders)
			{
				// Prefers `_TintColor` and falls back to `_Color`; materials with neither keep
				// their colour. In Unity, reading `.material` gives each renderer its own material
				// instance.
				if(r.material.HasProperty("_TintColor"))
				{
					r.material.SetColor ("_TintColor", c);
				}
				else if(r.material.HasProperty("_Color"))
				{
					r.material.SetColor ("_Color", c);
				}
			}
		}
		
		void OnDestroy()
		{
			// Detaches so the singleton dispatcher stops calling this component after it is
			// destroyed.
			Singleton<MatchEventDispatcher>.Instance.DetachEvent(MatchEventKey.StrengthStart, OnStrengthStart);
		}
	}
	
}
