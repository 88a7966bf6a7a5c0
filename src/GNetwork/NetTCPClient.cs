/*
 * TCP client with one background thread for receiving and one for sending; both wait on events
 * until a connection is established. Connect starts an asynchronous connect. Its callback sets
 * CONNECT_OK, empties NetPool, wakes both threads and reports the result to the caller's delegate.
 * The receive thread splits the stream into length-prefixed frames, decodes those with registered
 * handlers through MessageParser and queues them in NetPool. The send thread writes each queued
 * packet. Socket errors and closed connections go through Close, which returns the state to
 * CONNECT_NONE.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GNetwork
{
	public class NetTCPClient
	{
		// 延迟时间
		public static int NetDelayMax = 0;
		/// <summary>
		/// When NetDelayMax is above 0, the receive loop sleeps before each receive for a random
		/// number of milliseconds, from NetDelayMin up to but excluding NetDelayMax.
		/// </summary>
		public static int NetDelayMin = 0;
		public static Random random = new Random();

		// 连接状态
		private const int CONNECT_NONE    = 1;
		private const int CONNECT_PENDING = 2;
		private const int CONNECT_OK      = 3;

		public int ConnectionState { get { return _connectionState; } private set { _connectionState = value; } }

		// 连接
		private Socket _socket;

		// 收发数据
		private Thread _sendThread;
		private Thread _recvThread;
		private AutoResetEvent _sendEvent;
		private AutoResetEvent _recvEvent;

		// 接收仓库
		private BytesStream _recvBuf;
		private BytesStream _recvStream;

		private int _connectionState;

		// 网络连接回调
		private Delegate _connectedCB;

		// 消息缓存
		private NetPool _netPool;

		// 回调事件映射表
		private MessageCallbackMappings _msgCallbackMappings;

		/// <summary>
		/// The threads start before the pool exists, but because the state is not CONNECT_OK they
		/// only wait on their events until a connection succeeds.
		/// </summary>
		public NetTCPClient()
		{
			CreateRecvThread();
			CreateSendThread();

			_netPool = new NetPool();
			_msgCallbackMappings = new MessageCallbackMappings();
			
			_connectionState = CONNECT_NONE;
		}

		public void CreateRecvThread()
		{
			_recvEvent = new AutoResetEvent(false);
			_recvThread = new Thread(onReceiveData);
			_recvThread.IsBackground = true;
			_recvThread.Priority = ThreadPriority.Normal;
			
			_recvThread.Start();
		}
		
		public void CreateSendThread()
		{
			_sendEvent = new AutoResetEvent(false);
			_sendThread = new Thread(onSendData);
			_sendThread.IsBackground = true;
			_sendThread.Priority = ThreadPriority.Normal;
			
			_sendThread.Start();
		}

        public void RegHandler<T>(int msgNo, MessageCallbackMappings.MessageHandler<T> handle)
        {
            _msgCallbackMappings.RegHandler<T>(msgNo, handle);
        }

        public void UnRegHandler<T>(int msgNo, MessageCallbackMappings.MessageHandler<T> handle)
        {
            _msgCallbackMappings.UnRegHandler(msgNo, handle);
        }

        public void UnRegHandler(int msgNo) {
            _msgCallbackMappings.UnRegHandler(msgNo);
        }

		public bool IsConnected
		{
			get {
				// True only when a socket exists, the socket reports Connected, and the connect
				// callback has set CONNECT_OK.
				if (_socket == null || !_socket.Connected || _connectionState != CONNECT_OK)
					return false;
				return true;
			}
		}

        public NetPool NetPool
        {
            get { return _netPool; }
        }

		// -------------------------
		// 网络连接

        /*
        * @discription   连接服务器
        * @param msg
        */
        public bool Connect(string ip, int port, Delegate connectedCB)
        {
			// 已经连接
			if (_socket != null && _socket.Connected)
            {
				Debuger.Log("---->>>  连接服务器  Connect ok ", LogColor.RED);	
				return true;
			}
			
			// A connect that is already pending also returns true without starting another, so a
			// true result does not mean the client is connected.
			if (_connectionState != CONNECT_NONE)
            {
				Debuger.Log("---->>> 连接服务器 Connect  error  _connectionState " + _connectionState, LogColor.RED);				
				return true;
			}
			
			_connectedCB = connectedCB;

			// 监听Socket
			_socket = new Socket(AddressFamily.InterNetwork , SocketType.Stream , ProtocolType.Tcp);

			// 连接服务器
			IPEndPoint point = new IPEndPoint(IPAddress.Parse(ip) , port);
			// The state becomes pending before BeginConnect, so a second Connect made in the
			// meantime is turned away.
			_connectionState = CONNECT_PENDING;
         
			// 异步连接
			_socket.BeginConnect(point , new AsyncCallback(connectionCallback) , null);
			
			return true;
		}

		/// <summary>
		/// Writes synchronously on the caller's thread and bypasses NetPool; it does nothing unless
		/// the state is CONNECT_OK.
		/// </summary>
		public void Send(byte[] buffer)
        {
			if (_connectionState == CONNECT_OK)
            {
				if (_socket == null || !_socket.Connected)
                {
					Close();
				}
                else
                {
					_socket.Send(buffer);
				}
			}
		}

        /**
         * 关闭连接
         */
        public void Close()
        {
			Debuger.Log("---->>>关闭连接   close net tcp client ******* _connectionState  " + _connectionState + "  ~~~~~  ");
			
			// Repeated calls do nothing after the first. The worker threads keep running and go
			// back to waiting on their events.
			if (_connectionState != CONNECT_NONE)
            {
				_connectionState = CONNECT_NONE;

				Socket socket = _socket;
				if (socket != null)
                {
					Debuger.Log("---->>>************** close net tcp client ******* _socket.Close() ~~~~~~~~~");
					socket.Close(); // close()不会立即关闭该连接，而是要等该socket所有未发送完的数据发送完毕后，试图关闭连接的那一方才会真正关闭该连接
				}
				
				_socket = null;
				//这里我们本该释放掉收发线程
				//但出于连接池的考虑，线程不应该被释放
			}
		}

		// 释放
		public void Free()
		{
			if (_sendThread != null && _sendThread.IsAlive)
				_sendThread.Abort();
			
			if (_recvThread != null && _recvThread.IsAlive)
				_recvThread.Abort();
			
			Close();

			// Abort是异步的：等线程结束，下次Connect才会重新创建
			_sendThread.Join(1000);
			_recvThread.Join(1000);
		}

		// -------------------------
		/**
         * 连接成功
         * @param result
         */
		private void connectionCallback(IAsyncResult ar)
        {
			// The state is reset first, so every path that does not reach CONNECT_OK, including an
			// exception from EndConnect, reports false to the callback.
			_connectionState = CONNECT_NONE;
			
			try
            {
				if (_socket != null && _socket.Connected)
                {
					_socket.EndConnect(ar);

					// 清理消息缓存
					_netPool.CleanAll();

					// 连接成功
					_connectionState = CONNECT_OK;
					
					// 创建缓冲区
					_recvBuf = new BytesStream(_socket.ReceiveBufferSize);
					_recvStream = new BytesStream(_socket.ReceiveBufferSize);

					// 重新创建线程
					if (!_recvThread.IsAlive)
                    {
						// A worker thread that has ended is replaced, so the new connection has a
						// running receiver and sender.
						_recvThread.Abort();
						CreateRecvThread();
					}

					if (!_sendThread.IsAlive)
                    {
						_sendThread.Abort();
						CreateSendThread();
					}

					// 激发网络处理线程
					_recvEvent.Set();
					_sendEvent.Set();					
				}
			}
			catch (Exception ex)
            {
                Debuger.Log("---->>>  connectionCallback  " + ex.Message);
			}
			
			// Each subscriber receives one bool, which is true only if the connection succeeded.
			foreach (Delegate hdr in _connectedCB.GetInvocationList()) //多点触发
			{
				hdr.Method.Invoke(hdr.Target, new object[]{_connectionState == CONNECT_OK}); //2.0中可以用 DynamicInvoke。
			}
		}

		/**
         * 加入接收到的数据缓冲区中
         */
		private void onReceiveData()
        {
            while (true)
            {
                if (_connectionState == CONNECT_OK)
                {
					// 测试网络延迟
					if (NetDelayMax > 0) {
						int delay = random.Next(NetDelayMin, NetDelayMax);
						Thread.Sleep(delay);
					}

                    recvNetData();
                }
                else
                {
                    _recvEvent.WaitOne();
                }
            }
        }

		// 接收数据
		private void recvNetData()
        {
			// Local copy, so a concurrent Close that sets _socket to null does not change the
			// socket used in this pass.
			Socket socket = _socket;
			if (socket == null || !socket.Connected)
            {
				Debuger.Log("与服务器断开连接跳出循环 Failed to clientSocket server.", LogColor.RED);
				
				Close();
				return;
			}

			try
            {
				_recvStream.Clear();
				int len = socket.Receive(_recvStream.Buf);
				if (len <= 0) {
					Close();
					return;
				}
				_recvStream.Used = len;
				// Bytes carry over in _recvBuf between calls, so a frame split across receives is
				// completed on a later pass.
				_recvBuf.Append(_recvStream);

				int count = 0;
				// More than 4 bytes are required because the smallest frame is 5: the 2-byte
				// length, the flag and the 2-byte id. Checking _socket stops parsing once Close
				// has run.
				while (_recvBuf.bytesAvailable > 4 && _socket != null)
                {
					// 读二个字节长度
					int msgBodyLen = _recvBuf.ReadInt16();
					// With a length below 3, frame boundaries can no longer be found, so the
					// connection is dropped.
					if (msgBodyLen < 3)
					{
						// 长度字段至少包含压缩标志和消息ID
						Debuger.Log("[消息] 消息长度错误：" + msgBodyLen, LogColor.RED);
						Close();
						return;
					}

					// bytesAvailable is measured after the length has been read: a length of 13
					// needs 13 more bytes, made up of the flag, the 2-byte id and a 10-byte body.
					if (_recvBuf.bytesAvailable >= msgBodyLen)
                    {			
						// 是否压缩
						bool isCompress = (_recvBuf.ReadByte() > 0);

						// 消息ID
						int msgNo = _recvBuf.ReadInt16();

						// 是否有消息处理器
						MessageHandlerHolder handlerHolder = _msgCallbackMappings.GetRegedHandler(msgNo);
						if (handlerHolder != null)
                        {
							// 创建一条消息(还未解析包体)
							NetPacketRecv msg = MessageParser.Read(msgNo, handlerHolder, _recvBuf.ReadBytes(msgBodyLen - 3), isCompress);
							
							// 放入消息缓冲区
							if (msg != null)
								_netPool.AddRecvPacket(msg);
							count++;
						}
                        else
                        {
							// 没有注册的消息
							Debuger.Log("[消息] 没有注册的消息：" + msgNo);
							// The body is still consumed, so the next frame starts at the right
							// position.
							_recvBuf.ReadBytes(msgBodyLen - 3);
							count++;
						}

						if(_recvBuf.bytesAvailable == 0)
						{
							// The buffer is reset only when fully consumed, because a partial
							// trailing frame must survive until the next Receive.
							_recvBuf.Clear();
						}
						
					} else {
						// 消息未接收完，则回退二个字节，让position停留在长度字段处
						_recvBuf.Pos -= 2;
						// Frames already decoded in this pass stay queued; the partial frame is
						// completed after the next Receive appends more data.
						return;
					}
				}
			}
			catch (Exception ex)
            {
                Debuger.Log("Failed to clientSocket error." + ex, LogColor.RED);
				// Closes only if no newer connection has replaced the socket this pass started
				// with.
				if (socket == _socket)
					Close();
			}
		}

        /**
         * 发包
         */
        private void onSendData() {
            while (true)
            {
                if (_connectionState == CONNECT_OK)
                {
                    // While connected, the thread waits on NetPool's event, which AddSendPacket
                    // signals; _sendEvent only wakes it from the disconnected state.
                    _netPool.SendEventWaitOne();

                    Socket socket = _socket;
                    if (socket != null && socket.Connected)
                    {
                        NetPacketSend packet;
                        // Drains every queued packet on each wake-up, because one auto-reset
                        // signal can stand for several AddSendPacket calls.
                        while ((packet = _netPool.GetSendPacket()) != null)
                        {
                            byte[] msgBody = MessageParser.Write(packet);

                            if (msgBody != null)
                            {                                
                                try
                                {
                                    socket.Send(msgBody);
                                }
                                catch (Exception)
                                {
                                    if (socket == _socket)
                                        Close();
                                    // Stops draining after a send failure; packets left in the
                                    // queue are cleared by CleanAll when the next connection
                                    // succeeds.
                                    break;
                                }

                                if (packet.msgNo == 1)
                                {
                                    Debuger.Log("send msg:" + packet.msgNo, LogColor.NONE);
                                }
                            }
                            else
                            {
                                Debuger.Log("---->><<<***** onSendData msgBody == null ", LogColor.RED);
                            }
                        }
                    }
                    else
                    {
                        Debuger.Log("Failed to clientSocket server.", LogColor.RED);
                        Close();
                    }
                }
                else
                {
                    _sendEvent.WaitOne();
                }
            }
        }
	}
}
