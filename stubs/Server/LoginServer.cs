// Stand-in for the game's login HTTP server: `/msg` (commands by the form field c) and `/login` (the game server's address and key), answered as GameModule reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using message;
using Newtonsoft.Json.Linq;
using ProtoBuf;

namespace StandIn.Server
{
    public class LoginServer
    {
        // RetErrorMsg.RetCode values of this server.
        public const uint ErrBadSign = 1;
        public const uint ErrWrongPassword = 2;
        public const uint ErrBadKey = 3;
        public const uint ErrUnknownAccount = 4;
        public const uint ErrUnknownRole = 5;
        public const uint ErrUnknownCommand = 6;

        // The signing constant the client appends to its sign fields (GameModule.MD5Key).
        public const string ClientSignKey = "SIGN_KEY_PLACEHOLDER";

        private readonly StandInServer _server;

        public LoginServer(StandInServer server)
        {
            _server = server;
        }

        public HttpResponse Handle(HttpRequest req)
        {
            lock (_server.Sync)
            {
                switch (req.Path)
                {
                    case "/msg":
                        return Binary(Msg(req));
                    case "/login":
                        return Json(Login(req));
                    default:
                        _server.Log("http " + req.Method + " " + req.Path + " -> 404");
                        return new HttpResponse { Status = 404, ContentType = "text/plain", Body = Encoding.UTF8.GetBytes("not found") };
                }
            }
        }

        // ---- /msg: the reply is 4 bytes (the little-endian length of what follows; the client
        // skips them), the little-endian uint16 message id, then the protobuf body
        // (NetUtil.ParseHeader).
        private byte[] Msg(HttpRequest req)
        {
            string c = req.Field("c");
            string a = req.Field("a");
            switch (c)
            {
                case "1":
                    return LoginAccount(req);
                case "401":
                    return GatewayAddress(req);
                case "26":
                    return LastLogin(req);
                case "14":
                    return RoleList(req);
                case "15":
                    return RoleStatistic(req);
                default:
                    return Error("/msg c=" + c, a, ErrUnknownCommand);
            }
        }

        // c=1 (GameModule.Login_1): a, p, ver, dev, device, sign = md5(c+a+ver+dev+device+key).
        private byte[] LoginAccount(HttpRequest req)
        {
            string a = req.Field("a");
            string p = req.Field("p");
            string sign = Md5(req.Field("c") + a + req.Field("ver") + req.Field("dev") + req.Field("device") + ClientSignKey);
            if (sign != req.Field("sign").ToLowerInvariant())
            {
                return Error("/msg c=1 login", a, ErrBadSign);
            }
            Account acc = _server.Accounts.Find(a);
            bool created = false;
            if (acc == null)
            {
                acc = _server.Accounts.Create(a, p);
                created = true;
            }
            else if (acc.Password != p)
            {
                return Error("/msg c=1 login", a, ErrWrongPassword);
            }
            RetLoginMsg m = new RetLoginMsg();
            m.Account = acc.Name;
            m.Password = acc.Password;
            m.Key = _server.Keys.Issue(KeySigner.LoginPurpose, acc.Name);
            m.guideId = acc.GuideIndex;
            m.IsNewbie = created;
            _server.Log("/msg c=1 login " + acc.Name + (created ? " (new account)" : "") + " guide " + acc.GuideIndex);
            return Reply(1, m);
        }

        // c=401 (GameModule.RequestGWNetAddr): a, key.
        private byte[] GatewayAddress(HttpRequest req)
        {
            Account acc = CheckKey(req);
            if (acc == null)
            {
                return Error("/msg c=401 gateway address", req.Field("a"), ErrBadKey);
            }
            RetGWAddr m = new RetGWAddr();
            m.Address = StandInServer.Host + ":" + _server.GatewayPort;
            m.Key = req.Field("key");
            _server.Log("/msg c=401 gateway address " + acc.Name + " -> " + m.Address);
            return Reply(401, m);
        }

        // c=26 (GameModule.RetLastLoginGSInfo): a, key. flag 1 with the job when the account's
        // match is still running without it.
        private byte[] LastLogin(HttpRequest req)
        {
            Account acc = CheckKey(req);
            if (acc == null)
            {
                return Error("/msg c=26 last login", req.Field("a"), ErrBadKey);
            }
            RetLastLoginGSInfo m = new RetLastLoginGSInfo();
            Seat seat = _server.Game.LeftSeatOf(acc);
            if (seat != null)
            {
                m.flag = 1;
                m.job = seat.Role.Pos;
            }
            _server.Log("/msg c=26 last login " + acc.Name + " flag " + m.flag + (m.flag != 0 ? " job " + m.job : ""));
            return Reply(26, m);
        }

        // c=14 (GameModule.RequestInitUserCenter): a.
        private byte[] RoleList(HttpRequest req)
        {
            Account acc = _server.Accounts.Find(req.Field("a"));
            if (acc == null)
            {
                return Error("/msg c=14 role list", req.Field("a"), ErrUnknownAccount);
            }
            m_view_role_list_toc m = new m_view_role_list_toc();
            m.account = acc.Name;
            foreach (Role r in acc.Roles)
            {
                m.list.Add(new m_view_role_list_toc.m_role_info_item { role_id = r.Id, pos = r.Pos, level = r.Level, exp = r.Exp });
            }
            _server.Log("/msg c=14 role list " + acc.Name + " (" + m.list.Count + " roles)");
            return Reply(14, m);
        }

        // c=15 (GameModule.RequestViewRoleStatistic): a, roleid. Today since midnight, the week
        // since Monday, the career over every record.
        private byte[] RoleStatistic(HttpRequest req)
        {
            Account acc = _server.Accounts.Find(req.Field("a"));
            if (acc == null)
            {
                return Error("/msg c=15 role statistics", req.Field("a"), ErrUnknownAccount);
            }
            ulong roleId;
            Role role = ulong.TryParse(req.Field("roleid"), out roleId) ? acc.Roles.FirstOrDefault(r => r.Id == roleId) : null;
            if (role == null)
            {
                return Error("/msg c=15 role statistics " + req.Field("roleid"), acc.Name, ErrUnknownRole);
            }
            DateTime today = DateTime.Today;
            DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            m_view_role_statistic_toc m = new m_view_role_statistic_toc();
            m.role_id = role.Id;
            m.today_record = role.Statistic(today);
            m.week_record = role.Statistic(monday);
            m.career_record = role.Statistic(null);
            _server.Log("/msg c=15 role statistics " + acc.Name + " role " + role.Id + " (" + m.career_record.match_count + " matches)");
            return Reply(15, m);
        }

        // ---- /login (GameModule.OnLogin_2): a, p, key, ver, dev, device, sign =
        // md5(a+ver+dev+device+key). The client reads "Key" to tell success, then "Address"
        // (host:port of the game server) and "Key" (for m_login_tos); it logs the first four
        // values by position, so a success carries at least four and an error puts its code first.
        private JObject Login(HttpRequest req)
        {
            string a = req.Field("a");
            string sign = Md5(a + req.Field("ver") + req.Field("dev") + req.Field("device") + ClientSignKey);
            uint err = 0;
            Account acc = _server.Accounts.Find(a);
            if (sign != req.Field("sign").ToLowerInvariant())
            {
                err = ErrBadSign;
            }
            else if (acc == null)
            {
                err = ErrUnknownAccount;
            }
            else if (acc.Password != req.Field("p"))
            {
                err = ErrWrongPassword;
            }
            else if (_server.Keys.Check(KeySigner.LoginPurpose, req.Field("key")) != acc.Name)
            {
                err = ErrBadKey;
            }
            JObject o = new JObject();
            if (err != 0)
            {
                o["ErrCode"] = err;
                o["Msg"] = ErrorText(err);
                _server.Log("/login " + a + " -> error " + err + " (" + ErrorText(err) + ")");
                return o;
            }
            string key = _server.Keys.Issue(KeySigner.GamePurpose, acc.Name);
            o["Address"] = StandInServer.Host + ":" + _server.GamePort;
            o["Key"] = key;
            o["Account"] = acc.Name;
            o["Expire"] = long.Parse(key.Substring(0, key.IndexOf('.')));
            _server.Log("/login " + acc.Name + " -> game server " + o["Address"]);
            return o;
        }

        // ---- helpers
        private Account CheckKey(HttpRequest req)
        {
            string owner = _server.Keys.Check(KeySigner.LoginPurpose, req.Field("key"));
            if (owner == null || owner != req.Field("a"))
            {
                return null;
            }
            return _server.Accounts.Find(owner);
        }

        private byte[] Error(string what, string account, uint code)
        {
            _server.Log(what + " " + account + " -> error " + code + " (" + ErrorText(code) + ")");
            return Reply(101, new RetErrorMsg { RetCode = code });
        }

        public static string ErrorText(uint code)
        {
            switch (code)
            {
                case ErrBadSign: return "bad sign";
                case ErrWrongPassword: return "wrong password";
                case ErrBadKey: return "bad or expired key";
                case ErrUnknownAccount: return "unknown account";
                case ErrUnknownRole: return "unknown role";
                case ErrUnknownCommand: return "unknown command";
                default: return "error";
            }
        }

        public static byte[] Reply(int id, object body)
        {
            MemoryStream pb = new MemoryStream();
            Serializer.NonGeneric.Serialize(pb, body);
            byte[] b = pb.ToArray();
            byte[] outp = new byte[6 + b.Length];
            int rest = 2 + b.Length;
            outp[0] = (byte)rest;
            outp[1] = (byte)(rest >> 8);
            outp[2] = (byte)(rest >> 16);
            outp[3] = (byte)(rest >> 24);
            outp[4] = (byte)id;
            outp[5] = (byte)(id >> 8);
            Array.Copy(b, 0, outp, 6, b.Length);
            return outp;
        }

        private static HttpResponse Binary(byte[] body)
        {
            return new HttpResponse { Body = body };
        }

        private static HttpResponse Json(JObject o)
        {
            return new HttpResponse { ContentType = "application/json; charset=utf-8", Body = Encoding.UTF8.GetBytes(o.ToString(Newtonsoft.Json.Formatting.None)) };
        }

        private static string Md5(string text)
        {
            using (MD5 h = MD5.Create())
            {
                byte[] d = h.ComputeHash(Encoding.ASCII.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in d)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
