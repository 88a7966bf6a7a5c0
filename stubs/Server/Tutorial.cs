// Stand-in for the game's match server: the tutorial lessons (GameMode.Tutorial), played in a room of their own from config/NewGuideCoordConfig.xml and judged into tutorial complete (19) and reset (20).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using GCore;
using message;
using UnityEngine;

namespace StandIn.Server
{
    // The lesson as UINewGuide plays it: dribbling (2) is step 1 "dribble into the ring" then step 2
    // "score"; passing (3) is step 1 "pass to the mate" then step 2 "ask the ball back". A step is
    // failed (the lesson reset) when the ball is lost or stops loose, or StepTime seconds after the
    // trainee began it. The trainee is the first of BattlePlayers, the mate the second.
    public class TutorialRoom : Room
    {
        public const float TargetRadius = 1.5f, StepTime = 60f;

        public bool Paused;
        private readonly int _trainee, _mate = -1;
        private readonly Vector3 _start, _target, _matePos;
        private int _step;
        private double _stepFrom;

        public static Room NewRoom(int id, GameMode mode, GameModeDetail detail)
        {
            return mode == GameMode.Tutorial ? new TutorialRoom(id, detail) : new Room(id, mode, detail);
        }

        // Pause request (18), which UINewGuide sends while its coach talks.
        public static void Pause(Room r, Seat s, bool yes)
        {
            TutorialRoom t = r as TutorialRoom;
            if (t != null)
            {
                t.Paused = yes;
            }
            r.Log("room " + r.Id + " player " + s.PlayerId + (yes ? " pause" : " resume") + (t != null ? "d" : " ignored (not a tutorial)"));
        }

        public TutorialRoom(int id, GameModeDetail detail) : base(id, GameMode.Tutorial, detail)
        {
            TotalMatchTime = 3600;
            SecondHalf = true;
            XmlDocument doc = new XmlDocument();
            string path = Program.ResourceFile(Path.Combine("config", "NewGuideCoordConfig.xml"));
            doc.LoadXml(path != null ? File.ReadAllText(path) : "<Config/>");
            XmlElement item = doc.SelectSingleNode("//Item[@Id='" + (int)detail + "']") as XmlElement;
            int[] players = item == null ? new[] { 1 } : item.GetAttribute("BattlePlayers").Split(',').Select(int.Parse).ToArray();
            _trainee = players[0];
            _start = Coord(item, "Coord_1", Seats[_trainee].Pos);
            if (players.Length > 1)
            {
                _mate = players[1];
                _matePos = Coord(item, "Coord_2", Seats[_mate].Pos);
            }
            else
            {
                _target = Coord(item, "Coord_2", _start);
            }
            Place();
        }

        private static Vector3 Coord(XmlElement item, string name, Vector3 otherwise)
        {
            string[] v = item == null ? new string[0] : item.GetAttribute(name).Split(',');
            return v.Length == 3 ? new Vector3(float.Parse(v[0]), float.Parse(v[1]), float.Parse(v[2])) : otherwise;
        }

        // The lesson's start: the trainee on its start with the ball, the mate on its place, the
        // others standing along the end lines out of the play.
        private void Place()
        {
            foreach (Seat s in Seats)
            {
                s.Stand(s.IsHome ? new Vector3(1.5f + 2 * s.PlayerId, 0, 1.5f) : new Vector3(W - 1.5f - 2 * (s.PlayerId - TeamSize), 0, L - 1.5f));
            }
            Seat t = Seats[_trainee];
            t.Pos = _start;
            if (_mate >= 0)
            {
                Seats[_mate].Pos = _matePos;
                Seats[_mate].Facing = MathUnity.GetDirection2D(_start, _matePos);
            }
            Owner = Kicker = _trainee;
            Passer = Receiver = -1;
            BallPos = t.Pos + t.Facing * 0.6f + Vector3.up * Game.Ball.defaultRadius;
            BallVel = Vector3.zero;
            KickAt = Now;
            _step = 1;
            _stepFrom = -1;
        }

        // The person always plays the trainee.
        public override Seat Take(Account acc, Role role, IEnumerable<int> skills)
        {
            Seat s = Seats[_trainee];
            if (!s.IsNpc)
            {
                return null;
            }
            if (!acc.TutorialDone)
            {
                acc.GuideIndex = (int)Detail;
            }
            return s.Sit(acc, role, skills);
        }

        // Everyone but the person stands still: the mate keeps the ball until asked for it.
        protected override Vector3 Think(Seat s)
        {
            return Vector3.zero;
        }

        public override void Tick(float dt)
        {
            Seat t = Seats[_trainee];
            if (t.Account != null && !t.Connected && !Over)
            {
                Phase = Phase.Ended;
                Log("room " + Id + " tutorial " + (int)Detail + " left by " + t.Account.Name + " at step " + _step);
            }
            if (Paused && Phase == Phase.Playing)
            {
                return;
            }
            base.Tick(dt);
            if (Phase == Phase.Playing)
            {
                Judge();
            }
        }

        public override void Goal(int team, Seat scorer)
        {
            if (Detail == GameModeDetail.TutorialDribble && _step == 2 && team == 0 && scorer.PlayerId == _trainee)
            {
                Owner = Kicker = -1;
                BallVel = Vector3.zero;
                Complete(0);
            }
            else
            {
                Reset("a goal out of the lesson");
            }
        }

        private void Judge()
        {
            Seat t = Seats[_trainee];
            if (_stepFrom < 0 && (t.Input.sqrMagnitude > 0.01f || t.Charging || Owner != _trainee))
            {
                _stepFrom = Now;
            }
            bool pass = Detail == GameModeDetail.TutorialPassBase;
            if (!pass && _step == 1 && Owner == _trainee && MathUnity.GetDistance2D(t.Pos, _target) <= TargetRadius)
            {
                Complete(0);
            }
            else if (pass && _step == 1 && Owner == _mate)
            {
                Complete(0);
            }
            else if (pass && _step == 2 && Owner == _trainee)
            {
                Complete(Reward(t.Role));
            }
            else if (Owner >= 0 && Owner != _trainee && Owner != _mate)
            {
                Reset("player " + Owner + " took the ball");
            }
            else if (Owner < 0 && Now - KickAt > 0.5 && BallPos.y < 0.5f && MathUnity.Vector3ZeroY(BallVel).magnitude < 0.3f)
            {
                Reset("the ball stopped loose");
            }
            else if (_stepFrom >= 0 && Now - _stepFrom > StepTime)
            {
                Reset("time out");
            }
        }

        // The step met (19); the lesson's last step ends the room, the passing lesson's the tutorial.
        private void Complete(int rewardExp)
        {
            Push(19, new m_tutorial_complete_toc { tutorial_id = (int)Detail, step = _step, reward_exp = rewardExp });
            Log("room " + Id + " tutorial " + (int)Detail + " step " + _step + " complete" + (rewardExp > 0 ? ", reward " + rewardExp + " exp" : ""));
            _stepFrom = -1;
            if (++_step <= 2)
            {
                return;
            }
            Phase = Phase.Ended;
            foreach (Seat s in People)
            {
                s.Account.GuideIndex = Detail == GameModeDetail.TutorialPassBase ? Account.GuideFinished : (int)GameModeDetail.TutorialPassBase;
                Log("room " + Id + " account " + s.Account.Name + " guide index " + s.Account.GuideIndex);
            }
        }

        // The lesson failed (20): back to its start.
        private void Reset(string why)
        {
            Push(20, new m_tutorial_reset_toc { tutorial_id = (int)Detail });
            Log("room " + Id + " tutorial " + (int)Detail + " step " + _step + " failed (" + why + "), reset");
            Place();
        }

        // The experience that takes the role to its next level; the client shows level 2 after the
        // tutorial.
        private static int Reward(Role role)
        {
            int need = role == null ? 0 : Role.LevelExp(role.Level) - (int)role.Exp;
            if (need <= 0)
            {
                return 0;
            }
            role.AddExp(need);
            return need;
        }
    }
}
