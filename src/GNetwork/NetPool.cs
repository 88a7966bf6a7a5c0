/*
 * Lock-guarded queues shared with the network threads. The receive side is filled by AddRecvPacket
 * and polled with GetRecvPacket, which returns null when the queue is empty. AddSendPacket queues
 * an outgoing packet and signals an event that the send loop waits on before draining the queue.
 */
using System.Collections.Generic;
using System.Threading;

namespace GNetwork
{
    public class NetPool
    {
		/// <summary>
		/// Auto-reset: each Set releases one waiter, and a Set with no waiter stays signalled until
		/// the next WaitOne, so a packet added while the sender is busy still wakes it.
		/// </summary>
		private AutoResetEvent _sendEvent    = new AutoResetEvent(false);

		private Queue<NetPacketRecv> _recvPacketPool = new Queue<NetPacketRecv>();
		private Queue<NetPacketSend> _sendPacketPool = new Queue<NetPacketSend>();

        public NetPool()
        {
        }

        // ---->> recv
        public void AddRecvPacket(NetPacketRecv packet)
        {
            lock (_recvPacketPool)
            {
                _recvPacketPool.Enqueue(packet);
            }
        }

        public NetPacketRecv GetRecvPacket()
        {
            lock (_recvPacketPool)
            {
                if (_recvPacketPool.Count == 0)
                {
                    return null;
                }
                else
                {
                    return _recvPacketPool.Dequeue();
                }
            }
        }
        // ---->> recv

        // ---->> send
        public void SendEventWaitOne()
        {
            _sendEvent.WaitOne();
        }

        /// <summary>
        /// Each queue is cleared under its own lock; the send event keeps its current state.
        /// </summary>
        public void CleanAll()
        {
            lock (_sendPacketPool)
            {
                _sendPacketPool.Clear();
            }

            lock (_recvPacketPool)
            {
                _recvPacketPool.Clear();
            }
        }

        public void AddSendPacket(int msgNo, object obj)
        {
            lock (_sendPacketPool)
            {
                _sendPacketPool.Enqueue(new NetPacketSend(msgNo, obj));
            }

            // The event is signalled after the lock is released, so the woken sender finds the
            // packet already queued.
            _sendEvent.Set();
        }

        public NetPacketSend GetSendPacket()
        {
            NetPacketSend SendPacket = null;
            lock (_sendPacketPool)
            {
                if (_sendPacketPool.Count == 0)
                {
                    return null;
                }
                else
                {
                    SendPacket = _sendPacketPool.Dequeue();
                }
            }
            return SendPacket;
        }
        // ---->> send
    }
}
