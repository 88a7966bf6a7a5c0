/*
 * Keeps, for each message number, the handlers to call for that message and the one message type
 * they take. RegHandler chains each new handler onto a single multicast delegate per number.
 * UnRegHandler drops one handler or the whole entry, and the entry goes once its last handler is
 * removed. HasRegedHandler and GetRegedHandler therefore report only numbers that still have
 * handlers.
 */
using System;
using System.Collections.Generic;

namespace GNetwork
{
    public class MessageHandlerHolder
    {
        public Delegate callback;
        public Type msgType;
    }

    public class MessageCallbackMappings
    {
		private Dictionary<int, MessageHandlerHolder> _msgHandlerMappingData = new Dictionary<int, MessageHandlerHolder>();

		public delegate void MessageHandler<T>(T arg);
 
        public MessageCallbackMappings()
        {
        }

        public void RegHandler<T>(int msgNo, MessageHandler<T> handle)
        {
            if (!_msgHandlerMappingData.ContainsKey(msgNo))
            {
                _msgHandlerMappingData.Add(msgNo, new MessageHandlerHolder());
            }

            MessageHandlerHolder holder = _msgHandlerMappingData[msgNo];
            // Delegate.Combine throws when the stored delegate is of another MessageHandler type,
            // so every handler on one number must take the same T; on a fresh holder the null
            // callback combines to just handle.
            holder.callback = (MessageHandler<T>)Delegate.Combine(holder.callback, handle);
            holder.msgType = typeof(T);
        }

        /**
         * 解除注册指定的回调函数
         */
        public void UnRegHandler(int msgNo)
        {
            if (!_msgHandlerMappingData.ContainsKey(msgNo))
            {
                return;
            }

            Debuger.Log("UnRegHandle:" + _msgHandlerMappingData[msgNo].callback, LogColor.NONE);

            _msgHandlerMappingData.Remove(msgNo);
        }

        public void UnRegHandler<T>(int msgNo, MessageHandler<T> handle)
        {
            if (!_msgHandlerMappingData.ContainsKey(msgNo))
            {
                return;
            }

            MessageHandlerHolder holder = _msgHandlerMappingData[msgNo];
            holder.callback = (MessageHandler<T>)Delegate.Remove(holder.callback, handle);
            // Delegate.Remove returns null once the last handler is gone, and dropping the entry
            // then keeps HasRegedHandler false for a number with no handlers.
            if (holder.callback == null)
            {
                _msgHandlerMappingData.Remove(msgNo);
            }
        }

        /**
         * 判断是否已经注册指定的回调函数
         */
        public bool HasRegedHandler(int msgNo)
        {
            return _msgHandlerMappingData.ContainsKey(msgNo);
        }

        /**
         * 获取指定的MessageHandler
         */
        public MessageHandlerHolder GetRegedHandler(int msgNo)
        {
            if (_msgHandlerMappingData.ContainsKey(msgNo))
            {                
                return _msgHandlerMappingData[msgNo];
            }
            else
            {
                return null;
            }
        }
    }
}
