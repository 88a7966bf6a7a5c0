/*
 * Mirrors the match on a minimap and places name tags over the players. SetMapping links each
 * player's transform and the ball's transform to a minimap sprite, adding the control ring for the
 * self player. Update then copies scaled positions every frame, mirroring both axes for the away
 * side. The name tags are twelve copies of one template, placed through MatchUtil.Scene2UI.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class UIMiniMap {
	private MatchUINode node;
	
	List<UISprite> players;
	List<UIPlayerTitle> titles;
	/// <summary>
	/// Each transform maps to up to two sprites; a null slot is skipped in Update.
	/// </summary>
	private Dictionary<Transform, UISprite[]> uimapping = new Dictionary<Transform, UISprite[]> ();
	private Vector2 FieldSize = new Vector2(162, 234);

	/// <summary>
	/// Converts field units to the 162 x 234 minimap. For example, if MatchUtil.FieldSize.x were
	/// 81, a field x of 10 would become 20.
	/// </summary>
	private Vector2 scaleRate = new Vector2 (162f/MatchUtil.FieldSize.x, 234f/MatchUtil.FieldSize.y);


	public UIMiniMap(MatchUINode node) {
		this.node = node;

		players = new List<UISprite> ();
		players.Add (node.Sprite_p0);			
		players.Add (node.Sprite_p1);			
		players.Add (node.Sprite_p2);			
		players.Add (node.Sprite_p3);			
		players.Add (node.Sprite_p4);			
		players.Add (node.Sprite_p5);			
		players.Add (node.Sprite_p6);			
		players.Add (node.Sprite_p7);			
		players.Add (node.Sprite_p8);			
		players.Add (node.Sprite_p9);			
		players.Add (node.Sprite_p10);			
		players.Add (node.Sprite_p11);			

		//初始化titles
		titles = new List<UIPlayerTitle> ();
		// The template becomes the first tag; the other eleven are copies parented under the same
		// title object.
		GameObject go = node.GameObj_Title.transform.Find ("PlayerItem0").gameObject;
		go.AddComponent<UIPlayerTitle> ();
		for (int i=0; i<players.Count; i++) {
			UIPlayerTitle title;
			if (i == 0)
				title = go.GetComponent<UIPlayerTitle> ();
			else {
				title = GameObject.Instantiate (go).GetComponent<UIPlayerTitle> ();
				title.name = "PlayerItem" + i;
				title.transform.parent = node.GameObj_Title.transform;
			}
			title.Init ();
			titles.Add (title);
		}


		node.GameObj_BallSign.SetActive (false);
		node.GameObj_Field.SetActive (MatchData.CurrentMode != message.GameMode.Tutorial);
	}


	/// <summary>
	/// Rebuilds the mapping from scratch and hides every sprite first. Indices 0 to Total - 1 index
	/// players and titles directly, so Total must fit in the twelve slots.
	/// </summary>
	public void SetMapping() {
		uimapping.Clear ();
		for(int i=0;i<players.Count;++i)
			players[i].gameObject.SetActive(false);
		for (int i=0; i<Singleton<MatchData>.Instance.Total; i++) {
			MatchPlayer player = TsiU.TSingleton<MatchPlayerManager>.Instance.GetPlayer (i);
			if (player == null)
				continue;
			players [i].gameObject.SetActive (true);
			// The second slot holds the control ring and is filled only for the self player.
			uimapping [player.transform] = new UISprite[]{ players [i], null };
			//控制球员光环
			if (player.ID == Singleton<MatchData>.Instance.SelfPlayer.id) {
				uimapping [player.transform][1] = node.Sprite_control;
			}
			//设置敌我标志
			if (Singleton<MatchData>.Instance.IsSelfTeam (player.PlayerID)) {
				players [i].spriteName = "field_1";
			} else {
				players [i].spriteName = "field_2";
			}

			//标题
			titles [i].player = player;
			titles [i].UpdateContent ();
		}

		// The ball gets a one-element array, with no ring slot.
		uimapping [Ball.instance.transform] = new UISprite[]{ node.Sprite_ball };
	}

	public void Update() {
		//头像同步
		foreach (Transform tran in uimapping.Keys) {
			UISprite[] sprites = uimapping [tran];
			foreach (UISprite sprite in sprites) {
				if (sprite == null)
					continue;

				if (Singleton<MatchData>.Instance.IsHome) {
					sprite.transform.localPosition = match2uihome (tran.position);
				} else {
					sprite.transform.localPosition = match2uiaway (tran.position);
				}
				// Each sprite is shown or hidden to match its tracked object.
				sprite.transform.gameObject.SetActive (tran.gameObject.activeSelf);
			}
		}

		//名字同步
		foreach (UIPlayerTitle title in titles) {
			if (title.player == null) {
				title.gameObject.SetActive (false);
				continue;
			}
			Vector3 pos = MatchUtil.Scene2UI (title.player.transform.position);
			// Each tag sits 15 units below the player's converted position.
			title.transform.position = pos + new Vector3 (0, -15, 0);
			title.gameObject.SetActive (title.player.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// World x and z become minimap x and y. The away view subtracts from the map size, so an x of
	/// 20 becomes 162 - 20 = 142.
	/// </summary>
	private Vector3 match2uihome(Vector3 pos) {
		return new Vector3 (scaleRate.x*(pos.x), scaleRate.y*(pos.z), 0);
	}

	private Vector3 match2uiaway(Vector3 pos) {
		return new Vector3 (FieldSize.x-scaleRate.x*(pos.x), FieldSize.y - scaleRate.y*(pos.z), 0);
	}
}
