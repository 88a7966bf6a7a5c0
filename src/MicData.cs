/*
 * Singleton holding voice-chat state: the talk toggle, which defaults to on, the room and team
 * ids, and ball ids for the local player.
 */
using System.Collections.Generic;

public class MicData :Singleton<MicData> {
	public const string TalkKey = "TalkON";
	public bool IsTalkON{get{return istalkon;}
		set{ this.istalkon = value;}
	}
	public ulong MicRoomID;
	public ulong TeamID;
	public ulong SelfPlayerID = 0;
	public ulong ID = 0;
	public bool isRealSelf
	{
		get
		{
			Debuger.Log("SelfPlayerID  "+SelfPlayerID);
			Debuger.Log("LocalDataManager.ID  "+ID);
			// Zero marks an unset id, so the check counts as a match until both ids are known.
			if(SelfPlayerID != 0 && ID != 0)
				return SelfPlayerID == ID;
			else
				return true;
		}
	}
	public List<uint> SelfPlayerBalls = new List<uint>();

    public void ShowBallMic(bool show, ulong playerid,float time = 0)
    {
    }

    private bool istalkon = true;
}
