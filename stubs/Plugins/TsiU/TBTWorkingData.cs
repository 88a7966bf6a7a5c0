// Stand-in for the TsiU toolkit's TBTWorkingData: the blackboard a behaviour tree runs on; it also keeps each node's per-blackboard state.
using System.Collections.Generic;

namespace TsiU
{
    public class TBTWorkingData
    {
        private readonly Dictionary<int, object> _contexts = new Dictionary<int, object>();

        public T As<T>() where T : TBTWorkingData
        {
            return (T)this;
        }

        internal T GetContext<T>(int key) where T : class, new()
        {
            object value;
            T context;
            if (_contexts.TryGetValue(key, out value) && (context = value as T) != null)
            {
                return context;
            }
            context = new T();
            _contexts[key] = context;
            return context;
        }
    }
}
