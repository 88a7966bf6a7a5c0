/*
 * Draws a sector mesh under a targeted opponent. It turns green when a teammate other than the
 * target stands inside the 80-degree, 4-unit sector in front of the target, and red when the
 * nearest check instead finds a teammate within 4 units. `DelayProtector` keeps the sector visible
 * for 1.5 seconds after the last hit. It stays hidden during `OutMatch` or when there is no
 * target.
 */
using Game;
using TsiU;
using UnityEngine;
using System.Collections.Generic;

public class PlayerSector : MonoBehaviour
{
    public int PlayerID = -1;
	public Transform Target;
	private MeshRenderer sectorRender;
	private Material sectorMat;
	private DelayProtector protector;
	private float WarnArea = 4f;
	private float WarnAngle = 80;
	void Awake()
    {
		//动态的扇形区域
        sectorRender = this.transform.Find("GameObject/SectorMesh").GetComponent<MeshRenderer>();		
		sectorMat = sectorRender.material;
		// Queue 3999 draws the sector late in the transparent range.
		sectorMat.renderQueue = 3999;
		//1.5秒内没有除了自己的球员靠近则隐藏
		protector = new DelayProtector(1.5f);
    }
    public void StartLogic()
    {
		// Clears any previous target before the protector restarts.
		SetTargetID (-1);
		protector.Start();
    }

    public void SetTargetID(int playerid)
    {
        PlayerID = playerid;
		// Own-team ids never get a target, so the sector only follows opponents.
		if(Singleton<MatchData>.Instance.IsSelfTeam(playerid))
		{
			Target = null;
		}
		else
		{
			MatchPlayer p = TSingleton<MatchPlayerManager>.Instance.GetPlayer(playerid);
            if (p == null)
            {
                Target = null;
            }
            else
            {
                Target = p.transform;
            }
		}
    }
	
	void Update()
	{
		//比赛中断不展示扇形区域
		if(MatchManager.Instance.currentStatus==MatchStatus.OutMatch)
		{
			sectorRender.enabled = false;
			return;
		}

		if(Target == null)
		{
			sectorRender.enabled = false;
			return;
		}

	    // Raised 0.05 above the target so it sits just over the ground.
	    this.transform.position = Target.position + new Vector3(0,0.05f,0);
		this.transform.forward = Target.forward;

		List<MatchPlayer> PlayerList = TSingleton<MatchPlayerManager>.Instance.Players;
		foreach(MatchPlayer s in PlayerList)
		{
			// Each teammate is tested for the sector first and then for distance, and the first
			// one that passes decides the colour, so list order matters.
			if(s.PlayerID == PlayerID || !Singleton<MatchData>.Instance.IsSelfTeam(s.PlayerID))
				continue;
			
			if(MatchUtil.PointInSector(s.transform.position, Target.position, Target.forward, WarnAngle, WarnArea))
			{
				sectorMat.SetColor("_Color", Color.green);
				sectorRender.enabled = true;
				protector.Reset();
				return;
			}
			float dist = Vector3.Distance(s.transform.position, Target.position);
			if(dist < WarnArea)
			{
				sectorMat.SetColor("_Color", Color.red);
				sectorRender.enabled = true;
				protector.Reset();
				return;
			}
		}
		// The protector only counts down when no teammate is near, so the sector hides 1.5 seconds
		// after the last hit.
		protector.Update();
		if(!protector.InProtect)
			sectorRender.enabled = false;
	}
}
