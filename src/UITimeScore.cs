/*
 * Shows the home and away labels for each side and a clock that counts down within the current
 * half, plus the half name.
 */
using UnityEngine;
using Game;
using message;

//上下方比分 时间
public class UITimeScore
{
	private MatchUINode node;

	public UITimeScore(MatchUINode node)
	{
		this.node = node;
	}

	public void Reset()
	{
        node.Label_SelfTeam.text = MatchData.Instance.IsHome ? "主场" : "客场";
        node.Label_OponentTeam.text = !MatchData.Instance.IsHome ? "主场" : "客场";
		
	}

	public void Update()
	{
        // The clock counts down within each half.
        int sec = ComputeSecond(GameData.Instance.MatchTotalTime, MatchTimer.Instance.RealTime);
		int min = sec / 60;
		sec  %= 60;

        if (sec < 0)
            sec = 0;
        if (min < 0)
            min = 0;

        node.Label_Time.text = (min < 10 ? "0" : string.Empty) + min +":"+ (sec < 10 ? "0" : string.Empty) + sec;

        // The half label is refreshed only on frames when the seconds read 59, so it can lag a
        // change of half by up to a minute.
        if (sec == 59)
        {
            node.Label_T.text = MatchTimer.Instance.SecondHalf ? "下半场" : "上半场";
        }
	}

    private int ComputeSecond(int total, int realtime)
    {
        int totalhalf = total / 2;
        int realtimehalf = realtime;
        // Times are in milliseconds. For example, a total of 600000 and a real time of 150000 give
        // (300000 - 150000) / 1000 = 150 seconds, shown as 02:30. The modulo restarts the count at
        // each half.
        return (totalhalf - realtimehalf % totalhalf) / 1000;
    }

}
