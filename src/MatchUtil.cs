/*
 * Static helpers for match geometry and setup. Most read MatchData and the player and ball
 * objects. Field tests use FieldSize along z: with y = 46.2 the halfway line is z = 23.1. The home
 * team attacks towards high z and the away team towards z = 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Game;
using GameCfg;
using message;
using TsiU;

public class MatchUtil {
	public static Vector2 FieldSize = new Vector2(33.2f,46.2f);
	public static readonly Vector3 OutUI = new Vector3(-100,-100, 0);
	private static string[]SKINNAMES= new string[] { "Match/Player2","Match/Player1","Match/Player3","Match/Player0"};

	public static string GetPlayerModel(int pos) {
		// Model indices wrap: pos 5 gives index 1, "Match/Player1".
		return SKINNAMES[pos % SKINNAMES.Length];
	}
		
	public static Vector3 Scene2UI(Vector3 pos) {
		var camm = Singleton<MatchCameraManager>.Instance;
		Camera cam = camm.MainCamera;
		if (cam == null) return OutUI;
		// A point in camera-local space with negative z lies behind the camera. It would still
		// project to a screen position, so it is sent off screen to OutUI instead.
		Vector3 wpos = cam.transform.worldToLocalMatrix.MultiplyPoint(pos);
		if (wpos.z < 0) {// back to camera
			return OutUI;
		}
		Vector3 pos2d = cam.WorldToScreenPoint(pos);
		pos2d.z = 0;
		// Screen coordinates with depth 0 are mapped into the UI camera's world space.
		return UICamera.currentCamera.ScreenToWorldPoint(pos2d);
	}

	public static bool PointInSector(Vector3 point,Vector3 target,Vector3 forward,float angle,float distance) { 
		Vector3 diff = point - target;
		float dAngle = Vector3.Angle(diff,forward);
		float dDist = Vector3.Distance(point,target);
		if (dDist > distance) return false;
		// angle is the full sector width with its apex at target. For angle 60, a point 25 degrees
		// off forward and within distance passes; one 35 degrees off fails.
		if (dAngle > angle/2) return false;
		return true;
	}

	public static void GenerateNPCName(p_user_info info) {
		if (info.is_npc) {			
			info.name = ConfigManager.GetNPCName(info.player_id,(int)info.id);
		}
	}

	public static bool InBeattack() {
		// Returns false whenever the current holder is on the player's own team.
		if (Singleton<MatchData>.Instance.IsSelfTeam(Singleton<MatchData>.Instance.CurrentHolder)) return false;
		Vector3 playerPos = MatchPlayerManager.Instance.SelfPlayer.transform.position;
		Vector3 ballPos = Ball.instance.transform.position;
		ballPos.y = 0;
		bool InAttackArea;
		if(Singleton<MatchData>.Instance.IsHome){
			// A home self player counts only above z = 23.1, with the ball below it; for the away
			// side both tests are reversed.
			InAttackArea = playerPos.z > FieldSize.y/2;
		}else{
			InAttackArea = playerPos.z < FieldSize.y/2;
		}
		if (!InAttackArea) return false;
		if(Singleton<MatchData>.Instance.IsHome){
			return ballPos.z < FieldSize.y/2;
		}else{
			return ballPos.z > FieldSize.y/2;
		}
	}

	//only support for 4m/11m/14m/24.6m
	public static bool IsInOponentArea(MatchPlayer player,float areaScope) {
		Vector3 pos = player.transform.position;
		bool res;
		if (Singleton<MatchData>.Instance.IsHomeTeam(player.PlayerID)) {
			// With FieldSize.y 46.2 and areaScope 0.39, a home player passes above z = 28.18 and
			// an away player below z = 18.02.
			res = pos.z > FieldSize.y * (1-areaScope);
		} else {
			res = pos.z < FieldSize.y * areaScope;
		}
		return res;
	}

	public static float PlayerToOpponent(MatchPlayer player) {
		Vector3 pos = player.transform.position;
		if (Singleton<MatchData>.Instance.IsHomeTeam(player.PlayerID)) {
			// Distance along z to the end the player attacks: z = 46.2 for the home team, z = 0
			// otherwise.
			return FieldSize.y - pos.z;
		}
		return pos.z;
	}

	public static float BallToOpponent(MatchPlayer player) {
		Vector3 pos = Ball.instance.transform.position;
		if (Singleton<MatchData>.Instance.IsHomeTeam(player.PlayerID)) {
			return FieldSize.y - pos.z;
		}
		return pos.z;
	}

	public static void StopAllPlayer(bool resetSpeed = false) {
		// Player ids 0 to Total-1 are reset, and missing players are skipped.
		for (int i = 0;i < Singleton<MatchData>.Instance.Total;i++) {
			var player = MatchPlayerManager.Instance.GetPlayer(i);
			if (player == null) continue;
			player.Reset();
		}
		if (Ball.instance != null) {
			// The ball is reset where it stands.
			Ball.instance.Reset(Ball.instance.transform.position,resetSpeed);
		}
	}

	public static string GetPlatform() {
		//Windows,macos,ios,android
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return "ios";
		}
		if (Application.platform == RuntimePlatform.Android) {
			return "android";
		}
		// Every platform other than iOS and Android, the editor included, reports "win".
		return "win";
	}

	public static void DisablePlayerRootMotion() {
		List<MatchPlayer> players= MatchPlayerManager.Instance.Players;
		foreach (var player in players)
			player.GetComponent<Animator>().applyRootMotion = false;
	}

	public static void BindFollowScript(GameObject obj,MatchPlayer p,bool FollowPosition,bool FollowRotation) {
		if (obj.GetComponent<FollowUtil>() == null)
			obj.AddComponent<FollowUtil>();
		FollowUtil f = obj.GetComponent<FollowUtil>();
		f.Target = p.transform;
		f.enabled = true;
		f.FollowPosition = FollowPosition;
		f.FollowRotation = FollowRotation;
	}

	public static void AttachEffect(Transform target,GameObject effectObj,Vector3 offset) {
		// The effect is left inactive, so the caller must activate it.
		effectObj.SetActive(false);
		effectObj.transform.parent = target;
		effectObj.transform.localPosition = offset;
		effectObj.transform.localRotation = Quaternion.identity;
	}

	public static bool IsGoodPosition(MatchPlayer player) {
		if (Singleton<MatchData>.Instance.CurrentHolder == -1) return false;
		// Rejects when no one holds the ball (-1) or when the player is the holder.
		if (Singleton<MatchData>.Instance.CurrentHolder == player.PlayerID) return false;
		if (Singleton<MatchData>.Instance.InDefend(player.PlayerID)) return false;
		if (!IsInOponentArea(player,0.39f)) return false;
		// Between the 0.39 and 0.21 bands, the player must be no farther from the attacked end
		// than the ball. Inside the 0.21 band this test is skipped.
		if (!IsInOponentArea(player,0.21f)) {
			float opDist = PlayerToOpponent(player);
			float opDistBall = BallToOpponent(player);
			if (opDist > opDistBall) return false;
		}
		MatchPlayer nearestOp = MatchPlayerManager.Instance.GetNearstOpponent(player.PlayerID);
		float dis = Vector3.Distance(nearestOp.transform.position,player.transform.position);
		// The nearest opponent must be at least 4 units away.
		if (dis < 4) return false;
        return true;
	}
}
