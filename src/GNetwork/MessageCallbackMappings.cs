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
		private Dictionary<int, MessageHandlerHolder> _msgHanlderMappingData = new Dictionary<int, MessageHandlerHolder>();

		public delegate void MessageHandler<T>(T arg);
 
        public MessageCallbackMappings()
        {
        }

        public void RegHandler<T>(int msgNo, MessageHandler<T> handle)
        {
            if (!_msgHanlderMappingData.ContainsKey(msgNo))
            {
                _msgHanlderMappingData.Add(msgNo, new MessageHandlerHolder());
            }

            MessageHandlerHolder holder = _msgHanlderMappingData[msgNo];
            holder.callback = (MessageHandler<T>)Delegate.Combine(holder.callback, handle);
            holder.msgType = typeof(T);
        }

        /**
         * 解除注册指定的回调函数
         */
        public void UnRegHandler(int msgNo)
        {
            if (!_msgHanlderMappingData.ContainsKey(msgNo))
            {
                return;
            }

            Debuger.Log("UnRegHandle:" + _msgHanlderMappingData[msgNo].callback, LogColor.NONE);

            _msgHanlderMappingData.Remove(msgNo);
        }

        public void UnRegHandler<T>(int msgNo, MessageHandler<T> handle)
        {
            if (!_msgHanlderMappingData.ContainsKey(msgNo))
            {
                return;
            }

            MessageHandlerHolder holder = _msgHanlderMappingData[msgNo];
            holder.callback = (MessageHandler<T>)Delegate.Remove(holder.callback, handle);
            if (holder.callback == null)
            {
                _msgHanlderMappingData.Remove(msgNo);
            }
        }

        /**
         * 判断是否已经注册指定的回调函数
         */
        public bool HasRegedHanlder(int msgNo)
        {
            return _msgHanlderMappingData.ContainsKey(msgNo);
        }

        /**
         * 获取指定的MessageHandler
         */
        public MessageHandlerHolder GetRegedHandler(int msgNo)
        {
            if (_msgHanlderMappingData.ContainsKey(msgNo))
            {                
                return _msgHanlderMappingData[msgNo];
            }
            else
            {
                return null;
            }
        }
    }
}
