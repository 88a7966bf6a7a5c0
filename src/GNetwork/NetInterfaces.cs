/*
 * NetPacketRecv pairs a decoded message with its handler delegate and runs it; NetPacketSend pairs
 * an outgoing object with its message number.
 */
using System;

namespace GNetwork
{
    public class NetPacketRecv
    {
        public int msgNo;
        public object obj;
        public Delegate callBack;

        /**
         * 解析一条协议
         */
        public void exce()
        {
            // Invokes each delegate in the chain by reflection, with obj as the sole argument.
            foreach (Delegate hdr in callBack.GetInvocationList()) //多点触发
            {
                hdr.Method.Invoke(hdr.Target, new object[] { obj }); //2.0中可以用 DynamicInvoke。
            }
        }
    }

    public class NetPacketSend
    {
        public int msgNo;
        public object obj;

        public NetPacketSend(int msgNo, object obj)
        {
            this.msgNo = msgNo;
            this.obj = obj;
        }
    }
}
