/*
 * A record that a voice packet carries: it writes its fields to a P2PWriteStream and reads them
 * back, in the same order, from a P2PReadStream.
 */
public abstract class P2PStreamData
{
    public abstract void Write(P2PWriteStream stream);

    public abstract void Read(P2PReadStream stream);
}
