/*
 * Sends a finished voice packet to the voice server over P2PManager's socket.
 */
using System.Net;

public class P2PMessageManager
{
    public void SendMessage(P2PWriteStream stream, IPEndPoint ip)
    {
        if (ip == null)
        {
            Debuger.LogWarning("P2PMessageManager: no voice server address, packet " + stream.GetProtocal() + " dropped");
            return;
        }
        Singleton<P2PManager>.Instance.Send(stream.GetBytes(), ip);
    }
}
