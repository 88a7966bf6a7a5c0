// Stand-in for the game's servers: the accounts, their roles and the roles' match records, kept in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using message;
using Mono.Xml;

namespace StandIn.Server
{
    public class Account
    {
        // The guide index RetLoginMsg carries; -1 is the client's "tutorial finished"
        // (NewGuideMgr.NewGuideMark_Finish), 0 a tutorial not yet begun.
        public const int GuideFinished = -1;

        public ulong Uid;
        public string Name;
        public string Password;
        public string Nickname = "";
        public int GuideIndex;
        public readonly List<Role> Roles = new List<Role>();

        public bool TutorialDone
        {
            get { return GuideIndex == GuideFinished; }
        }

        // The role of a job as the client numbers it (SelectRole 1 to 3); JOB_DEFAULT, sent before
        // a role is chosen, plays the first.
        public Role RoleForJob(SelectRole job)
        {
            int pos = (int)job;
            return Roles.FirstOrDefault(r => r.Pos == pos) ?? Roles[0];
        }
    }

    public class Role
    {
        public ulong Id;
        public int Pos;
        public int Level = 1;
        // Experience held within the level, and what the last match gave.
        public ulong Exp;
        public int LastReward;
        public readonly List<MatchRecord> Records = new List<MatchRecord>();

        // Experience onto the role, levelling it up while it holds a level's experience
        // (config/PlayerLevelConfig.xml).
        public void AddExp(int exp)
        {
            Exp += (ulong)exp;
            for (int need = LevelExp(Level); need > 0 && Exp >= (ulong)need; need = LevelExp(Level))
            {
                Exp -= (ulong)need;
                Level++;
            }
        }

        private static Dictionary<int, int> _levels;

        // The experience level needs to reach the next; 0 when the config has no such level.
        public static int LevelExp(int level)
        {
            if (_levels == null)
            {
                _levels = new Dictionary<int, int>();
                string path = Program.ResourceFile(Path.Combine("config", "PlayerLevelConfig.xml"));
                SecurityParser parser = new SecurityParser();
                parser.LoadXml(path != null ? File.ReadAllText(path) : "<Config/>");
                foreach (SecurityElement lv in parser.ToXml().Children ?? new System.Collections.ArrayList())
                {
                    foreach (SecurityElement item in lv.Children ?? new System.Collections.ArrayList())
                    {
                        int l, e;
                        if (int.TryParse(item.Attribute("LV"), out l) && int.TryParse(item.Attribute("EXP"), out e))
                        {
                            _levels[l] = e;
                        }
                    }
                }
            }
            int exp;
            return _levels.TryGetValue(level, out exp) ? exp : 0;
        }

        // Statistics over the records played at or after since (all of them when null).
        public m_match_statistic_data Statistic(DateTime? since)
        {
            m_match_statistic_data d = new m_match_statistic_data();
            foreach (MatchRecord r in Records)
            {
                if (since.HasValue && r.At < since.Value)
                {
                    continue;
                }
                d.match_count++;
                if (r.Result > 0)
                {
                    d.wins++;
                }
                else if (r.Result == 0)
                {
                    d.draw++;
                }
                else
                {
                    d.failure++;
                }
                d.score += r.Score;
                d.mvp_count += r.Mvp ? 1 : 0;
                d.goal_count += r.Goals;
                d.assist_count += r.Assists;
                d.steal_count += r.Steals;
                d.intercept_count += r.Intercepts;
                d.recode_time = (int)new DateTimeOffset(r.At).ToUnixTimeSeconds();
            }
            return d;
        }
    }

    // One finished match of a role. Result: 1 won, 0 drawn, -1 lost.
    public class MatchRecord
    {
        public DateTime At;
        public int Result;
        public int Score;
        public bool Mvp;
        public int Goals;
        public int Assists;
        public int Steals;
        public int Intercepts;
    }

    public class AccountStore
    {
        private readonly Dictionary<string, Account> _byName = new Dictionary<string, Account>();
        private ulong _nextUid = 10001;

        public Account Find(string name)
        {
            Account a;
            return name != null && _byName.TryGetValue(name, out a) ? a : null;
        }

        public IEnumerable<Account> All
        {
            get { return _byName.Values; }
        }

        // A new account with three roles, one per job. Without a name one is made up; without a
        // password a random one is drawn.
        public Account Create(string name, string password)
        {
            ulong uid = _nextUid++;
            Account a = new Account();
            a.Uid = uid;
            a.Name = string.IsNullOrEmpty(name) ? "u" + uid : name;
            a.Password = string.IsNullOrEmpty(password) ? RandomHex(16) : password;
            for (int pos = 1; pos <= 3; pos++)
            {
                a.Roles.Add(new Role { Id = uid * 10 + (ulong)pos, Pos = pos });
            }
            _byName[a.Name] = a;
            return a;
        }

        private static string RandomHex(int bytes)
        {
            byte[] b = new byte[bytes];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(b);
            }
            return BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
        }
    }
}
