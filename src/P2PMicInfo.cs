/*
 * One chunk of compressed voice: who spoke it, its sequence index, the sample offset it plays
 * at, and the codec bytes.
 */
public class P2PMicInfo : P2PStreamData
{
    public ulong PlayerID;
    public int Index;
    public int Offset;
    public byte[] Datas;

    public P2PMicInfo()
    {
        Datas = new byte[0];
    }

    public P2PMicInfo(ulong playerID, int index, int offset, byte[] datas)
    {
        PlayerID = playerID;
        Index = index;
        Offset = offset;
        Datas = datas ?? new byte[0];
    }

    public override void Write(P2PWriteStream stream)
    {
        stream.WriteULong(PlayerID);
        stream.WriteInt(Index);
        stream.WriteInt(Offset);
        stream.WriteBytes(Datas);
    }

    public override void Read(P2PReadStream stream)
    {
        PlayerID = stream.ReadULong();
        Index = stream.ReadInt();
        Offset = stream.ReadInt();
        Datas = stream.ReadBytes();
    }
}
