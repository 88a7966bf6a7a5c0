// Stand-in for the TsiU toolkit's TBTAction: the base behaviour-tree node (children, precondition, Evaluate/Update/Transition).
using System.Collections.Generic;

namespace TsiU
{
    public abstract class TBTAction
    {
        private static int s_nextKey;

        // Identifies this node's state inside every working data it runs on.
        protected readonly int _uniqueKey;
        protected readonly List<TBTAction> _children = new List<TBTAction>();
        private TBTPrecondition _precondition;

        protected TBTAction()
        {
            _uniqueKey = ++s_nextKey;
        }

        public TBTAction AddChild(TBTAction action)
        {
            _children.Add(action);
            return this;
        }

        public TBTAction SetPrecondition(TBTPrecondition precondition)
        {
            _precondition = precondition;
            return this;
        }

        // True when the precondition holds and the node has something it can run.
        public bool Evaluate(TBTWorkingData wData)
        {
            return (_precondition == null || _precondition.IsTrue(wData)) && onEvaluate(wData);
        }

        // Runs one tick; returns TBTRunningStatus.EXECUTING or FINISHED.
        public int Update(TBTWorkingData wData)
        {
            return onUpdate(wData);
        }

        // Stops whatever is running below this node and puts it back to its start.
        public void Transition(TBTWorkingData wData)
        {
            onTransition(wData);
        }

        protected virtual bool onEvaluate(TBTWorkingData wData)
        {
            return true;
        }

        protected virtual int onUpdate(TBTWorkingData wData)
        {
            return TBTRunningStatus.FINISHED;
        }

        protected virtual void onTransition(TBTWorkingData wData)
        {
        }

        protected T getContext<T>(TBTWorkingData wData) where T : class, new()
        {
            return wData.GetContext<T>(_uniqueKey);
        }
    }
}
