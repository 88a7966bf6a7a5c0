/*
 * Keeps the match's players as a singleton list in insertion order. Lookups scan the list
 * linearly, either by PlayerID or by distance. IteratorDo applies a per-player update delegate to
 * every entry, and ShowPlayer activates or deactivates player objects by id.
 */
using System.Collections.Generic;
using UnityEngine; 
using TsiU;

namespace Game
{
    public class MatchPlayerManager : TSingleton<MatchPlayerManager>
    {
        public MatchPlayer SelfPlayer;

        public MatchPlayerManager()
        {
            _players = new List<MatchPlayer>();
        }

        public delegate int MatchPlayerUpdater(MatchPlayer player, float gameTime, float deltaTime);

        private List<MatchPlayer> _players;
        public List<MatchPlayer> Players
        {
            get
            {
                return _players;
            }
        }

        public void Reset()
        {
            _players.Clear();
        }

        public void AddPlayer(MatchPlayer e)
        {
            _players.Add(e);
        }

        public MatchPlayer GetPlayer(int playerId)
        {
            // Returns the first player with this PlayerID, or null if none has it. Any later
            // duplicates are never returned.
            foreach (MatchPlayer player in _players)
            {
                if (player.PlayerID == playerId)
                {
                    return player;
                }
            }
            return null;
        }

        /// //取离指定人最近的对手，如果没有对手则返回的Matchplayer为null
        public MatchPlayer GetNearstOpponent(int playerid)
        {
            MatchPlayer p = GetPlayer(playerid);
            MatchPlayer ret = null;
            float dis = float.PositiveInfinity;
            foreach (MatchPlayer player in _players)
            {
                if (player == p)
                    continue;
                MatchData md = MatchData.Instance;
                // Skips the player itself and its teammates. The strict < comparison below means
                // the earlier-listed opponent wins a distance tie.
                if (md.IsSelfTeam(p.PlayerID, player.PlayerID))
                    continue;

                float nd = Vector3.Distance(p.GetPosition(), player.GetPosition());
                if (nd < dis)
                {
                    ret = player;
                    dis = nd;
                }
            }
            return ret;
        }

        public void IteratorDo(MatchPlayerUpdater updater, float gameTime, float deltaTime)
        {
            foreach (MatchPlayer player in _players)
            {
                // The updater's return values are ignored.
                updater(player, gameTime, deltaTime);
            }
        }

        public void ShowPlayer(List<int> playerList)
        {
            // Players whose PlayerID appears in playerList are activated, all other non-null
            // entries are deactivated, and null entries are skipped.
            for (int i = 0; i < _players.Count; i ++)
            {
                MatchPlayer player = _players[i];
                if (player == null)
                {
                    continue;                    
                }

                bool show = false;
                foreach(int id in playerList)
                {
                    if (player.PlayerID == id)
                    {
                        show = true;
                    }
                }
                player.gameObject.SetActive(show);
            }
        }
        public MatchPlayer GetNearstPlayer(Vector3 pos)
        {
            // Only players within 1 unit of pos are considered. On equal distances the
            // later-listed player wins. Null is returned when nobody is that close; for example,
            // distances 0.4, 0.8 and 1.5 pick the 0.4 player.
            float nearestDis = 100f;
            MatchPlayer player = null;
            foreach (var p in _players)
            {
                float dis = Vector3.Distance(pos, p.transform.position);
                if (dis > 1f)
                {
                    continue;
                }

                if (dis > nearestDis)
                {
                    continue;
                }
                nearestDis = dis;
                player = p;
            }
            return player;
        }
    }
}
