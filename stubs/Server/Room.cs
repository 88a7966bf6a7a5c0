// Stand-in for the game's match server: a room of 3 against 3 and its match, simulated at the sync interval from the clients' input (players run along the input, the ball follows its owner or flies by the game's BallPhysics).
using System;
using System.Collections.Generic;
using System.Linq;
using GCore;
using message;
using UnityEngine;

namespace StandIn.Server
{
    public class Seat
    {
        // 0 to 2 play for home, 3 to 5 for away (MatchData.IsHomeTeam: below half the room).
        public int PlayerId;
        // p_user_info.id: the account's uid for a person, a small number for a server player.
        public ulong UserId;
        public string Name;
        public Account Account;
        // A person joined by the `join` command: played by the server, not an NPC.
        public string Guest;
        public Role Role;
        public readonly List<int> Skills = new List<int>();
        public FrameConnection Conn;
        public bool AiManaged;
        public MatchInputMode InputMode;
        // Match state, in metres and seconds of match time.
        public Vector3 Pos, Facing = Vector3.forward, Vel, Input;
        public Vector3? Target;
        public float Energy = 100, EnergyMax = 100;
        public double ActionUntil, SprintUntil, ChargeReleased = -1;
        public bool Charging, Tired;
        public int Goals, Assists, Steals, Intercepts;

        public bool IsNpc
        {
            get { return Account == null && Guest == null; }
        }

        public bool IsHome
        {
            get { return PlayerId < Room.TeamSize; }
        }

        public bool Connected
        {
            get { return Conn != null && Conn.Connected; }
        }

        // Played by the server: NPCs, guests and persons under AI management or away.
        public bool ServerPlayed
        {
            get { return IsNpc || Guest != null || AiManaged || !Connected; }
        }

        public int Score
        {
            get { return Goals * 10 + Assists * 5 + (Steals + Intercepts) * 3; }
        }

        // The person takes the seat with the role and skills it logged in with.
        public Seat Sit(Account acc, Role role, IEnumerable<int> skills)
        {
            Account = acc;
            Role = role;
            UserId = acc.Uid;
            Name = string.IsNullOrEmpty(acc.Nickname) ? acc.Name : acc.Nickname;
            Skills.Clear();
            Skills.AddRange(skills);
            return this;
        }

        // A server player again, named and numbered by the seat.
        public void BecomeNpc()
        {
            Account = null;
            Guest = null;
            UserId = (ulong)(PlayerId + 1);
            Name = "NPC " + UserId;
        }

        // Standing still at pos, facing the opponents' goal, with no action, run or charge going.
        public void Stand(Vector3 pos)
        {
            Pos = pos;
            Facing = IsHome ? Vector3.forward : Vector3.back;
            Vel = Input = Vector3.zero;
            Target = null;
            ActionUntil = SprintUntil = 0;
            Charging = false;
            ChargeReleased = -1;
        }

        public p_user_info Info()
        {
            p_user_info u = new p_user_info();
            u.id = UserId;
            u.name = Name ?? "";
            u.player_id = PlayerId;
            u.player_pos = new p_vector2_int { x = Room.Cm(Pos.x), y = Room.Cm(Pos.z) };
            u.is_npc = IsNpc;
            u.goals = Goals;
            u.energy_max = (int)EnergyMax;
            u.role_id = Role != null ? Role.Id : 0;
            return u;
        }
    }

    public enum Phase
    {
        CountDown,
        Playing,
        Cut,
        HalfTime,
        Ended,
    }

    public class Room
    {
        public const int TeamSize = 3;
        // The pitch as the client has it (MatchUtil.FieldSize, camera.xml): x across 0..W, z along
        // 0..L; home defends z = 0 and attacks towards L. The goal mouth as RennoTro.MatchContextData.
        public const float W = 33.2f, L = 46.2f, GoalHalfWidth = 3.66f, GoalHeight = 2.44f;
        public const float RunSpeed = 6f, SprintSpeed = 8.5f, NpcSpeed = 3f, Reach = 1f;
        // Action animations (config/AnimationConfig.xml) and how long they hold the player.
        public const int AnimShoot = 1, AnimPass = 12, AnimLongPass = 13, AnimThroughPass = 14, AnimTrap = 20,
            AnimPast = 40, AnimSteal = 50, AnimTackle = 72, AnimTackleWin = 73, AnimDash = 76;
        private const double ActionTime = 0.5;

        // Kick-off places of each team's forward, midfielder and defender, home side; away mirrors.
        private static readonly Vector2[] Formation = { new Vector2(16.6f, 20.5f), new Vector2(9f, 14f), new Vector2(24f, 8f) };
        public static readonly Vector3 Centre = new Vector3(W / 2, 0, L / 2);

        public readonly int Id;
        public readonly Seat[] Seats = new Seat[TeamSize * 2];
        public GameMode Mode;
        public GameModeDetail Detail;
        // Seconds before kick-off and of the whole match; milliseconds between syncs.
        public int CountDown = 4;
        public int TotalMatchTime = 180;
        public int SyncInterval = 100;
        public int HalfTimeCountDown = 5;
        public int CutTimeOut = 30;

        public Phase Phase = Phase.CountDown;
        public DateTime PhaseUntil;
        public double ClockMs;
        public bool SecondHalf;
        public Action<string> Log = s => { };
        // Called once when the match has ended, to record it.
        public Action<Room> Finished;

        // The ball: its owner, or its free flight from the last kick (BallPhysics from KickPos/KickVel).
        public Vector3 BallPos, BallVel, KickPos, KickVel;
        public double KickAt;
        public int Owner = -1, Kicker = -1, Passer = -1, Receiver = -1;
        private bool _shot;
        private readonly double[] _possession = new double[2];
        private readonly int[] _shots = new int[2], _passes = new int[2];
        private readonly List<p_animation_event> _anims = new List<p_animation_event>();

        public Room(int id, GameMode mode, GameModeDetail detail)
        {
            Id = id;
            Mode = mode;
            Detail = detail;
            for (int i = 0; i < Seats.Length; i++)
            {
                Seats[i] = new Seat { PlayerId = i };
                Seats[i].BecomeNpc();
            }
            PhaseUntil = DateTime.Now.AddSeconds(CountDown);
            // Away kicks off the first half, home the second, the team scored on after a goal.
            KickOffPlaces(1);
        }

        public static int Cm(float metres)
        {
            return (int)Math.Round(metres * 100);
        }

        private static p_vector3_int Cm(Vector3 v)
        {
            return new p_vector3_int { x = Cm(v.x), y = Cm(v.y), z = Cm(v.z) };
        }

        public bool Started
        {
            get { return Phase != Phase.CountDown; }
        }

        public int Clock
        {
            get { return (int)ClockMs; }
        }

        public double Now
        {
            get { return ClockMs / 1000; }
        }

        public bool Over
        {
            get { return Phase == Phase.Ended; }
        }

        public IEnumerable<Seat> People
        {
            get { return Seats.Where(s => s.Account != null); }
        }

        public Seat SeatOf(Account acc)
        {
            return Seats.FirstOrDefault(s => s.Account == acc);
        }

        public int[] Score
        {
            get { return new[] { Seats.Where(s => s.IsHome).Sum(s => s.Goals), Seats.Where(s => !s.IsHome).Sum(s => s.Goals) }; }
        }

        // Puts a person in the home seat of the role's position (forward 0, midfielder 1,
        // defender 2), or the first home seat a server player holds.
        public virtual Seat Take(Account acc, Role role, IEnumerable<int> skills)
        {
            Seat s = Seats[Math.Max(0, Math.Min(TeamSize - 1, role.Pos - 1))];
            if (!s.IsNpc)
            {
                s = Seats.Take(TeamSize).FirstOrDefault(x => x.IsNpc);
            }
            return s == null ? null : s.Sit(acc, role, skills);
        }

        // What m_login_toc tells the seat's client: the room, the count-down left, the clock.
        public m_login_toc LoginReply(Seat self)
        {
            m_login_toc m = new m_login_toc();
            m.user_id = self.UserId;
            foreach (Seat s in Seats)
            {
                m.user_list.Add(s.Info());
            }
            double left = (PhaseUntil - DateTime.Now).TotalSeconds;
            m.count_down = Phase == Phase.CountDown && left > 0 ? (int)Math.Ceiling(left) : 0;
            m.total_match_time = TotalMatchTime;
            m.ball_pos = Cm(BallPos);
            m.max_player_number = Seats.Length;
            m.sync_internal = SyncInterval;
            m.state = Started ? 1 : 0;
            m.cur_game_time = Clock;
            m.role_id = self.Role != null ? self.Role.Id : 0;
            return m;
        }

        public void Push(int msgNo, object msg)
        {
            foreach (Seat s in Seats)
            {
                if (s.Connected)
                {
                    s.Conn.Send(msgNo, msg);
                }
            }
        }

        private void Trigger(TriggerEventId e, int start, int end = 0)
        {
            Push(11, new m_triggering_event_toc { event_id = e, start_id = start, end_id = end });
        }

        private void Evaluate(Seat s, int result)
        {
            Push(12, new m_evaluation_event_toc { player_id = s.PlayerId, event_result = result });
        }

        private void Anim(Seat s, int animId, double hold = ActionTime)
        {
            _anims.Add(new p_animation_event { player_id = s.PlayerId, anim_id = animId });
            s.ActionUntil = Now + hold;
        }

        // One sync interval of real time: the phase clock, the simulation, then the syncs.
        public virtual void Tick(float dt)
        {
            if (Phase == Phase.Ended)
            {
                return;
            }
            if (Phase != Phase.Playing)
            {
                if (DateTime.Now < PhaseUntil)
                {
                    return;
                }
                if (Phase == Phase.Cut)
                {
                    FinishCut();
                }
                Phase = Phase.Playing;
                Log("room " + Id + " kick-off at " + Clock + " ms");
                if (Owner >= 0)
                {
                    Trigger(TriggerEventId.Dribble, Owner);
                }
            }
            ClockMs += dt * 1000;
            Step(dt);
            if (_anims.Count > 0)
            {
                m_entity_anim_event_toc a = new m_entity_anim_event_toc { timestamp = Clock };
                a.anim_event_list.AddRange(_anims);
                _anims.Clear();
                Push(13, a);
            }
            m_entity_synchronization_event_toc m = new m_entity_synchronization_event_toc { timestamp = Clock };
            foreach (Seat s in Seats)
            {
                m.movement_event_list.Add(new p_movement_event
                {
                    angle = (int)(MathUnity.Vector2DToAngle(s.Facing) * 100),
                    pos_x = Cm(s.Pos.x),
                    pox_z = Cm(s.Pos.z),
                    vel_x = Cm(s.Vel.x),
                    vel_z = Cm(s.Vel.z),
                    motion_type = s.ActionUntil > Now ? MotionType.Action : MotionType.LinearMove,
                    energy = (int)s.Energy,
                });
            }
            m.ball_movement_event = new p_ball_movement_event { pos = Cm(BallPos), vel = Cm(BallVel) };
            Push(5, m);
            if (!SecondHalf && ClockMs >= TotalMatchTime * 500.0)
            {
                HalfTime();
            }
            else if (ClockMs >= TotalMatchTime * 1000.0)
            {
                End();
            }
        }

        private void Step(float dt)
        {
            foreach (Seat s in Seats)
            {
                Vector3 want = s.ServerPlayed ? Think(s) : s.Input;
                if (!s.ServerPlayed && s.Target.HasValue && s.Input.sqrMagnitude > 0.01f)
                {
                    s.Target = null;
                }
                if (!s.ServerPlayed && s.Target.HasValue)
                {
                    Vector3 d = MathUnity.Vector3ZeroY(s.Target.Value - s.Pos);
                    want = d.magnitude > 0.3f ? d.normalized : Vector3.zero;
                    if (want == Vector3.zero)
                    {
                        s.Target = null;
                    }
                }
                bool sprint = s.SprintUntil > Now && s.Energy > 0;
                float speed = s.IsNpc && s.ServerPlayed && Owner != s.PlayerId ? NpcSpeed : sprint ? SprintSpeed : RunSpeed;
                if (s.ActionUntil > Now)
                {
                    want = Vector3.zero;
                }
                s.Vel = Vector3.ClampMagnitude(MathUnity.Vector3ZeroY(want), 1) * speed;
                s.Pos += s.Vel * dt;
                s.Pos = new Vector3(Mathf.Clamp(s.Pos.x, 0.5f, W - 0.5f), 0, Mathf.Clamp(s.Pos.z, 0.5f, L - 0.5f));
                if (s.Vel.sqrMagnitude > 0.01f)
                {
                    s.Facing = s.Vel.normalized;
                }
                s.Energy = Mathf.Clamp(s.Energy + (sprint ? -15 : 5) * dt, 0, s.EnergyMax);
                if (s.Energy <= 0 && !s.Tired)
                {
                    s.Tired = true;
                    Trigger(TriggerEventId.ShortOfEnergy, s.PlayerId);
                }
                s.Tired &= s.Energy < 20;
                if (s.ChargeReleased >= 0 && Now - s.ChargeReleased > 0.5)
                {
                    Shoot(s, 0.5f, 3);
                }
            }
            if (Owner >= 0)
            {
                Seat o = Seats[Owner];
                _possession[o.IsHome ? 0 : 1] += dt;
                BallPos = o.Pos + o.Facing * 0.6f + Vector3.up * Game.Ball.defaultRadius;
                BallVel = o.Vel;
                return;
            }
            Vector3 p, v;
            BallPhysics.Instance.PredictBallState(KickPos, KickVel, (float)(Now - KickAt), out p, out v);
            bool inMouth = Mathf.Abs(p.x - W / 2) < GoalHalfWidth && p.y < GoalHeight;
            if ((p.z <= 0 || p.z >= L) && inMouth)
            {
                Seat scorer = Kicker >= 0 ? Seats[Kicker] : Seats[p.z <= 0 ? TeamSize : 0];
                Goal(p.z >= L ? 0 : 1, scorer);
                return;
            }
            if (p.x < 0 || p.x > W || p.z < 0 || p.z > L)
            {
                // Off the walls round the pitch, as the client's own pitch collision damps them.
                Vector3 n = p.x < 0 ? Vector3.right : p.x > W ? Vector3.left : p.z < 0 ? Vector3.forward : Vector3.back;
                KickPos = new Vector3(Mathf.Clamp(p.x, 0, W), p.y, Mathf.Clamp(p.z, 0, L));
                KickVel = (v - 2 * Vector3.Dot(v, n) * n) * 0.6f;
                KickAt = Now;
                p = KickPos;
                v = KickVel;
            }
            BallPos = p;
            BallVel = v;
            if (p.y > 1.2f || (MathUnity.Vector3ZeroY(v).magnitude > 10 && Receiver < 0))
            {
                return;
            }
            Seat near = Seats.Where(s => s.ActionUntil <= Now || s.PlayerId == Receiver)
                .Where(s => s.PlayerId != Kicker || Now - KickAt > 0.6)
                .OrderBy(s => MathUnity.GetDistance2D(s.Pos, p)).FirstOrDefault();
            if (near != null && MathUnity.GetDistance2D(near.Pos, p) < (near.PlayerId == Receiver ? 1.6f : Reach))
            {
                Gain(near, false);
            }
        }

        // Where a server-played seat wants to go: NPCs drift with the ball round their places and
        // hand a ball on to a person of their team; the AI-managed run at the ball and at goal.
        protected virtual Vector3 Think(Seat s)
        {
            Vector3 goal = new Vector3(W / 2, 0, s.IsHome ? L : 0);
            if (Owner == s.PlayerId)
            {
                Seat mate = Seats.FirstOrDefault(x => x.IsHome == s.IsHome && x != s && !x.ServerPlayed);
                if (mate != null && Now - KickAt > 1)
                {
                    Pass(s, mate, AnimPass);
                    return Vector3.zero;
                }
                if (s.IsNpc)
                {
                    return Vector3.zero;
                }
                if (MathUnity.GetDistance2D(s.Pos, goal) < 12)
                {
                    Shoot(s, 0.55f, 3);
                }
                return (goal - s.Pos).normalized;
            }
            Seat chaser = Seats.Where(x => x.IsHome == s.IsHome).OrderBy(x => MathUnity.GetDistance2D(x.Pos, BallPos)).First();
            if (Receiver == s.PlayerId && BallPos.y > 1.2f)
            {
                return Vector3.zero;
            }
            if (!s.IsNpc || (Owner < 0 && (chaser == s || Receiver == s.PlayerId)))
            {
                Vector3 d = MathUnity.Vector3ZeroY(BallPos - s.Pos);
                return d.magnitude > 0.5f ? d.normalized : Vector3.zero;
            }
            Vector3 to = FormationPlace(s) + (MathUnity.Vector3ZeroY(BallPos) - Centre) * 0.3f - s.Pos;
            return to.magnitude > 0.5f ? to.normalized : Vector3.zero;
        }

        private void Gain(Seat s, bool won)
        {
            int was = Kicker;
            Owner = s.PlayerId;
            Kicker = s.PlayerId;
            KickAt = Now;
            if (was >= 0 && was != s.PlayerId && Seats[was].IsHome != s.IsHome && !won)
            {
                s.Intercepts++;
                Evaluate(s, 2);
            }
            else if (was >= 0 && Passer == was && Seats[was].IsHome == s.IsHome && s.PlayerId != was)
            {
                _passes[s.IsHome ? 0 : 1]++;
                Anim(s, AnimTrap, 0.3);
            }
            if (was < 0 || Seats[was].IsHome != s.IsHome || _shot)
            {
                Passer = -1;
            }
            _shot = false;
            Receiver = -1;
            Trigger(TriggerEventId.Dribble, s.PlayerId);
        }

        private void Kick(Seat s, Vector3 velocity)
        {
            Owner = -1;
            Kicker = s.PlayerId;
            KickPos = new Vector3(BallPos.x, Game.Ball.defaultRadius, BallPos.z);
            KickVel = velocity;
            KickAt = Now;
            s.Charging = false;
            s.ChargeReleased = -1;
        }

        // A ground pass that reaches the mate's feet under the ground friction (v² = 2·4·d, and some).
        public void Pass(Seat s, Seat mate, int anim)
        {
            Vector3 d = MathUnity.Vector3ZeroY(mate.Pos - BallPos);
            Anim(s, anim);
            Passer = s.PlayerId;
            Receiver = mate.PlayerId;
            Kick(s, d.normalized * (Mathf.Sqrt(8 * d.magnitude) + 1.5f));
            Trigger(TriggerEventId.Pass, s.PlayerId, mate.PlayerId);
            Evaluate(s, 1);
        }

        // A lofted ball that lands on the point: flight time t from the distance, up speed g·t/2.
        public void LongPass(Seat s, Vector3 point, bool through)
        {
            Vector3 d = MathUnity.Vector3ZeroY(point - BallPos);
            float t = Mathf.Clamp(d.magnitude / 12, 0.6f, 2.2f);
            Anim(s, through ? AnimThroughPass : AnimLongPass);
            Passer = s.PlayerId;
            Kick(s, d / t + Vector3.up * (4.9f * t));
            Receiver = Seats.Where(x => x.IsHome == s.IsHome && x != s).OrderBy(x => MathUnity.GetDistance2D(x.Pos, point)).First().PlayerId;
            int packed = Cm(Mathf.Clamp(point.x, 0, W)) * 10000 + Cm(Mathf.Clamp(point.z, 0, L));
            Trigger(through ? TriggerEventId.ShowThroughPassPoint : TriggerEventId.ShowLongPassPoint, (int)(t * 1000), packed);
            Trigger(TriggerEventId.Pass, s.PlayerId);
            Evaluate(s, 2);
        }

        // A shot at the opponents' goal; strength 0..1 and the charging bar's area (1 too strong:
        // over the bar, 2 too weak, 3 just right) as UIShootStrength reports them.
        public void Shoot(Seat s, float strength, int area, Vector3? dir = null)
        {
            Vector3 target = new Vector3(W / 2 + Mathf.Clamp(s.Input.x, -1, 1) * 2, 0, s.IsHome ? L : 0);
            Vector3 d = dir.HasValue ? MathUnity.Vector3ZeroY(dir.Value).normalized * MathUnity.GetDistance2D(target, BallPos)
                : MathUnity.Vector3ZeroY(target - BallPos);
            float speed = 12 + 16 * Mathf.Clamp01(strength);
            float t = d.magnitude / speed;
            float up = area == 1 ? 9 : Mathf.Min(6, (1 + 4.9f * t * t) / t);
            Anim(s, AnimShoot);
            _shots[s.IsHome ? 0 : 1]++;
            Kick(s, d.normalized * speed + Vector3.up * up);
            _shot = true;
            Trigger(dir.HasValue ? TriggerEventId.CurvedShoot : TriggerEventId.Shoot, s.PlayerId, area == 3 ? 1 : 0);
            Evaluate(s, area == 3 ? 3 : area == 1 ? 2 : 1);
            Log("room " + Id + " player " + s.PlayerId + " shoots, strength " + strength.ToString("0.00") + " area " + area);
        }

        private Seat Nearest(Seat s, bool mates, Vector3 dir)
        {
            return Seats.Where(x => x != s && (x.IsHome == s.IsHome) == mates)
                .OrderBy(x => MathUnity.GetDistance2D(x.Pos, s.Pos) - (dir == Vector3.zero ? 0 : 5 * Vector3.Dot(MathUnity.GetDirection2D(x.Pos, s.Pos), dir)))
                .FirstOrDefault();
        }

        // An action key (m_userinput_tos keys 2 to 5, the buttons Action1 to Action4) as the seat's
        // state asks: 1 holding the ball, 2 a mate holds it, 3 the others hold it or nobody does.
        public void Key(Seat s, int key, bool down)
        {
            if (Phase != Phase.Playing)
            {
                return;
            }
            int state = Owner == s.PlayerId ? 1 : Owner >= 0 && Seats[Owner].IsHome == s.IsHome ? 2 : 3;
            if (!down)
            {
                if (key == 2 && s.Charging)
                {
                    s.ChargeReleased = Now;
                }
                return;
            }
            Seat owner = Owner >= 0 ? Seats[Owner] : null;
            Log("room " + Id + " player " + s.PlayerId + " key " + key + " down, state " + state);
            switch (key * 10 + state)
            {
                case 21:
                    s.Charging = true;
                    s.Conn?.Send(21, new m_userinput_charging_toc { value_1 = 0.3f, value_2 = 0.6f, max_charging_time = 1f });
                    Trigger(TriggerEventId.ShootStart, s.PlayerId);
                    break;
                case 31:
                    Pass(s, Nearest(s, true, s.Input), AnimPass);
                    break;
                case 41:
                    Anim(s, AnimPast, 0.3);
                    s.SprintUntil = Now + 1;
                    Trigger(TriggerEventId.SkillDribble, s.PlayerId);
                    Seat by = Nearest(s, false, Vector3.zero);
                    if (by != null && MathUnity.GetDistance2D(by.Pos, s.Pos) < 3)
                    {
                        Trigger(TriggerEventId.KeepBalance, s.PlayerId);
                        Evaluate(s, 2);
                    }
                    break;
                case 51:
                    Seat far = Seats.Where(x => x.IsHome == s.IsHome && x != s).OrderBy(x => -MathUnity.GetDistance2D(x.Pos, s.Pos)).First();
                    LongPass(s, far.Pos, false);
                    break;
                case 22:
                case 43:
                    Anim(s, AnimDash, 0.2);
                    s.SprintUntil = Now + 1.5;
                    Trigger(TriggerEventId.Dash, s.PlayerId);
                    break;
                case 32:
                    Pass(owner, s, AnimPass);
                    break;
                case 42:
                case 52:
                    s.SprintUntil = Now + 2;
                    s.Target = s.Pos + new Vector3(0, 0, s.IsHome ? 8 : -8);
                    Trigger(TriggerEventId.SprintStart, s.PlayerId, 1);
                    break;
                case 23:
                case 33:
                case 53:
                    bool tackle = key == 2;
                    bool won = owner != null && MathUnity.GetDistance2D(owner.Pos, s.Pos) < (tackle ? 2.5f : 1.8f);
                    Anim(s, tackle ? (won ? AnimTackleWin : AnimTackle) : AnimSteal, tackle ? 0.8 : 0.4);
                    if (tackle)
                    {
                        Trigger(TriggerEventId.SlidingTackle, s.PlayerId, owner != null ? owner.PlayerId : -1);
                    }
                    if (won)
                    {
                        s.Steals++;
                        Gain(s, true);
                        Evaluate(s, tackle ? 3 : 2);
                    }
                    else if (owner != null)
                    {
                        Trigger(TriggerEventId.KeepBalance, owner.PlayerId);
                    }
                    break;
            }
        }

        // The charging bar's result (25): the shot with the strength the client measured.
        public void ChargeFinished(Seat s, float value, int area)
        {
            if (Owner == s.PlayerId && (s.Charging || s.ChargeReleased >= 0))
            {
                s.Conn?.Send(24, new m_userinput_charging_sync_toc { value = value, area = area, is_finished = true });
                Shoot(s, value, area);
            }
            s.Charging = false;
            s.ChargeReleased = -1;
        }

        // A touch (22): a click passes to the player or the point touched, or runs there; a slide
        // shoots (curved) or dashes along it.
        public void Touch(Seat s, GestureType type, Vector3 dir, float power, int playerId)
        {
            if (Phase != Phase.Playing)
            {
                return;
            }
            bool holds = Owner == s.PlayerId;
            Log("room " + Id + " player " + s.PlayerId + " touch " + type + " " + dir.ToString("F1") + " power " + power.ToString("0.00") + " on " + playerId);
            if (type == GestureType.Click)
            {
                if (holds && playerId >= 0 && playerId < Seats.Length && playerId != s.PlayerId && Seats[playerId].IsHome == s.IsHome)
                {
                    Pass(s, Seats[playerId], AnimPass);
                }
                else if (holds)
                {
                    LongPass(s, dir, true);
                }
                else
                {
                    s.Target = new Vector3(dir.x, 0, dir.z);
                }
            }
            else if (holds)
            {
                Shoot(s, Mathf.Clamp01(power), 3, dir);
            }
            else
            {
                s.Target = s.Pos + MathUnity.Vector3ZeroY(dir).normalized * 5;
                s.SprintUntil = Now + 1;
                Trigger(TriggerEventId.InSprintMode, s.PlayerId, 1);
            }
        }

        private static Vector3 FormationPlace(Seat s)
        {
            Vector2 f = Formation[s.PlayerId % TeamSize];
            return s.IsHome ? new Vector3(f.x, 0, f.y) : new Vector3(W - f.x, 0, L - f.y);
        }

        // Every seat to its kick-off place; the kicking team's forward on the spot with the ball.
        private void KickOffPlaces(int kickingTeam)
        {
            foreach (Seat s in Seats)
            {
                s.Stand(FormationPlace(s));
            }
            Seat k = Seats[kickingTeam * TeamSize];
            k.Pos = Centre + (kickingTeam == 0 ? Vector3.back : Vector3.forward) * 0.6f;
            Owner = Kicker = k.PlayerId;
            Passer = Receiver = -1;
            BallPos = Centre + Vector3.up * Game.Ball.defaultRadius;
            BallVel = Vector3.zero;
            KickAt = Now;
        }

        // A goal for team 0 (home) or 1 (away): the cut-scene (9) until the client finishes it (10)
        // or its time runs out; the scorer's team's passer gets the assist.
        public virtual void Goal(int team, Seat scorer)
        {
            if (Phase == Phase.Ended || Phase == Phase.Cut)
            {
                return;
            }
            int assist = -1;
            if ((scorer.IsHome ? 0 : 1) == team)
            {
                scorer.Goals++;
                if (Passer >= 0 && Passer != scorer.PlayerId && Seats[Passer].IsHome == scorer.IsHome)
                {
                    Seats[Passer].Assists++;
                    assist = Passer;
                }
            }
            Phase = Phase.Cut;
            PhaseUntil = DateTime.Now.AddSeconds(CutTimeOut);
            Push(9, new m_cutscenes_toc { type = 1, teamid = team, playerid = scorer.PlayerId, another_playerid = assist, time_out = CutTimeOut * 1000 });
            KickOffPlaces(1 - team);
            int[] sc = Score;
            Log("room " + Id + " goal for " + (team == 0 ? "home" : "away") + " by player " + scorer.PlayerId
                + (assist >= 0 ? ", assist " + assist : "") + ", score " + sc[0] + ":" + sc[1]);
        }

        public void FinishCut()
        {
            if (Phase != Phase.Cut)
            {
                return;
            }
            Phase = Phase.CountDown;
            PhaseUntil = DateTime.Now;
            Push(10, new m_finish_cutscenes_toc { reason = 0, type = 1 });
            Log("room " + Id + " cut-scene finished");
        }

        public void HalfTime()
        {
            if (SecondHalf || Phase == Phase.Ended)
            {
                return;
            }
            SecondHalf = true;
            ClockMs = TotalMatchTime * 500.0;
            Phase = Phase.HalfTime;
            PhaseUntil = DateTime.Now.AddSeconds(HalfTimeCountDown + 1.5);
            KickOffPlaces(0);
            Push(7, new m_midfielder_toc { count_down = HalfTimeCountDown });
            Log("room " + Id + " half time, second half in " + HalfTimeCountDown + " s");
        }

        // The end (8): every player's statistics, the teams', and each person's experience.
        public void End()
        {
            if (Phase == Phase.Ended)
            {
                return;
            }
            Phase = Phase.Ended;
            ClockMs = TotalMatchTime * 1000.0;
            int[] sc = Score;
            double all = Math.Max(0.001, _possession[0] + _possession[1]);
            Seat mvp = Seats.OrderByDescending(s => s.Score).First();
            if (Finished != null)
            {
                Finished(this);
            }
            foreach (Seat s in Seats.Where(x => x.Connected))
            {
                m_match_end_toc m = new m_match_end_toc();
                foreach (Seat p in Seats)
                {
                    m.statistic_list.Add(new m_player_statistic
                    {
                        player_id = p.PlayerId, unique_id = p.UserId, is_npc = p.IsNpc, goals = p.Goals,
                        assists = p.Assists, intercept = p.Intercepts, steals = p.Steals, scores = p.Score,
                    });
                }
                for (int t = 0; t < 2; t++)
                {
                    m_team_statistic ts = new m_team_statistic { shoots = _shots[t], pass_succ = _passes[t], control_ball = (int)Math.Round(100 * _possession[t] / all) };
                    if (t == 0)
                    {
                        m.home_statistic = ts;
                    }
                    else
                    {
                        m.away_statistic = ts;
                    }
                }
                m.mvp_id = mvp.PlayerId;
                if (s.Role != null)
                {
                    m.level = s.Role.Level;
                    m.cur_exp = (long)s.Role.Exp;
                    m.reward_exp = s.Role.LastReward;
                }
                s.Conn.Send(8, m);
            }
            Log("room " + Id + " match end " + sc[0] + ":" + sc[1] + ", mvp player " + mvp.PlayerId);
        }

        // 1 won, 0 drawn, -1 lost for the seat's team.
        public int Result(Seat s)
        {
            int[] sc = Score;
            int d = s.IsHome ? sc[0] - sc[1] : sc[1] - sc[0];
            return Math.Sign(d);
        }
    }
}
