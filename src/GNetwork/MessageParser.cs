/*
 * Converts between protobuf message objects and framed byte arrays, zlib-compressing large bodies.
 * Write serializes the object, compresses it when it is over maxMsgCompressLen bytes, and prefixes
 * a 16-bit length, a compression flag byte and a 16-bit message number. Read receives only the
 * body, because the caller has already consumed that header. It inflates the body if flagged and
 * deserializes it into the handler's declared type. Both methods return null on failure instead of
 * throwing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ProtoBuf;

namespace GNetwork
{
    public class MessageParser
    {
		/// <summary>
		/// Only bodies strictly longer than this many bytes are compressed, so a 1024-byte body is
		/// sent uncompressed.
		/// </summary>
		private const int maxMsgCompressLen = 1024;

        /**
         * 将字节流解释为协议，并调用协议自身的解析方法解析。
         */
        public static NetPacketRecv Read(int msgNo, MessageHandlerHolder handler, byte[] data, bool isCompress)
        {
			// 是否压缩
			if (isCompress)
            {
				// A body that fails to inflate is dropped: the message number is logged and null
				// is returned.
				try
                {
					data = decompressData(data);
                }
				catch (Exception)
                {
					Debuger.Log("[消息] 消息：" + msgNo + ", 解压失败");
					return null;
                }
			}

			NetPacketRecv packet = new NetPacketRecv();
            packet.msgNo = msgNo;
            packet.callBack = handler.callback;

            MemoryStream stream = new MemoryStream(data);
            stream.SetLength(data.Length);

            try
            {
                // The target type comes from handler.msgType, not from a generic argument, so one
                // call deserializes every registered message type.
                packet.obj = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, handler.msgType);
            }
            catch (Exception ex)
            {
                Debuger.Log("protobuf 异常：  " + ex.Message, LogColor.RED);
                return null;
            }


            return packet;
        }

		/**
         * 将协议转化为字节流
         */
        public static byte[] Write(NetPacketSend packet)
        {
			MemoryStream stream = new MemoryStream();
            try
            {
                Serializer.Serialize(stream, packet.obj);
            }
            catch (Exception)
            {
                Debuger.Log("[消息] protobuf序列化失败:" + packet.msgNo, LogColor.RED);
                return null;
            }

            byte[] msgBody = stream.ToArray();

			// The outer length counts everything after itself: the body, 1 flag byte and 2 id
			// bytes. A 10-byte body gives 13, and the full frame is 15 bytes.
			int bodylength = msgBody.Length + 2 + 1; // msgBody + compress + msgID

			byte compress = 0;
			if (msgBody.Length > maxMsgCompressLen)
            {
				try
				{
					msgBody = compressData(msgBody);
                }
				catch (Exception)
                {
					return null;
				}
                compress = 1;

                // new bodylength
                bodylength = msgBody.Length + 2 + 1; // msgBody + compress + msgID
			}

            // Capacity adds the 2 bytes of the length field, which bodylength excludes.
            BytesStream sendStream = new BytesStream(bodylength + 2);
            sendStream.Write((short)(bodylength));
			sendStream.Write(compress);
			sendStream.Write((short)packet.msgNo);
            sendStream.Write(msgBody);

            return sendStream.GetUsedBytes();
        }

		/**
         * 解压
         */
        private static byte[] decompressData(byte[] datas)
        {
			MemoryStream memS     = new MemoryStream(datas);	
			
			zlib.ZInputStream zin = new zlib.ZInputStream(memS);
			
			List<byte> list = new List<byte>();
			byte[] cache = new byte[4096];
			int length = 0;
			
			List<byte> tempList = new List<byte>();
			
			// Each read fills up to 4096 bytes, and only the first length bytes are copied out, so
			// stale bytes from an earlier, longer read never reach the result.
			while((length = zin.read(cache, 0, 4096)) > 0)
			{
				tempList.AddRange(cache);
				list.AddRange( tempList.GetRange(0, length));
				tempList.Clear();
			}
		 	return list.ToArray();  
        }

		/**
         * 压缩
         */
        private static byte[] compressData(byte[] datas)
        {
			MemoryStream memS    = new MemoryStream();
			
			zlib.ZOutputStream zout = new zlib.ZOutputStream(memS, zlib.zlibConst.Z_DEFAULT_COMPRESSION);
			zout.Write(datas, 0, datas.Length);
			// finish flushes the remaining deflate output into memS before its bytes are taken.
			zout.finish();
			zout.Close();

			return memS.ToArray();
        }
    }
}
