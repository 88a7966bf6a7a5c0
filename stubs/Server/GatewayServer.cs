// Stand-in for the game's gateway: TCP login (402 ReqGWLoginTos -> RetGWLoginToc) and the heartbeat (403) echoed.
using System;
using message;

namespace StandIn.Server
{
    public class GatewayServer
    {
        public const uint ErrBadKey = 1;

        private readonly StandInServer _server;
        public readonly FrameServer Listener;

        public GatewayServer(StandInServer server)
        {
            _server = server;
            Listener = new FrameServer("gateway", server.Sync, server.Log);
            Listener.On<ReqGWLoginTos>(402, OnLogin);
            Listener.On<GWHeartBeat>(403, OnHeartBeat);
        }

        // The key is the one /msg c=1 handed out (GameModule.SendReqGWLogin); Name the nickname.
        private void OnLogin(FrameConnection c, ReqGWLoginTos req)
        {
            string owner = _server.Keys.Check(KeySigner.LoginPurpose, req.Key);
            Account acc = owner == null ? null : _server.Accounts.Find(owner);
            RetGWLoginToc ret = new RetGWLoginToc();
            if (acc == null)
            {
                ret.RetCode = ErrBadKey;
                _server.Log("gateway #" + c.Id + " login -> error " + ret.RetCode + " (bad or expired key)");
            }
            else
            {
                c.Account = acc.Name;
                if (!string.IsNullOrEmpty(req.Name))
                {
                    acc.Nickname = req.Name;
                }
                _server.Log("gateway #" + c.Id + " login " + acc.Name + " \"" + req.Name + "\"");
            }
            c.Send(402, ret);
        }

        private void OnHeartBeat(FrameConnection c, GWHeartBeat beat)
        {
            _server.Log("gateway #" + c.Id + " heartbeat" + (c.Account != null ? " " + c.Account : ""));
            c.Send(403, new GWHeartBeat());
        }
    }
}
