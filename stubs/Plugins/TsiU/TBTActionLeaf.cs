// Stand-in for the TsiU toolkit's TBTActionLeaf: a leaf going ready -> running -> finished, calling onEnter once, onExecute each tick, onExit once.
namespace TsiU
{
    public abstract class TBTActionLeaf : TBTAction
    {
        private const int STATE_READY = 0;
        private const int STATE_RUNNING = 1;

        private class LeafContext
        {
            internal int State = STATE_READY;
            internal object UserData;
        }

        protected sealed override int onUpdate(TBTWorkingData wData)
        {
            LeafContext context = getContext<LeafContext>(wData);
            if (context.State == STATE_READY)
            {
                context.State = STATE_RUNNING;
                onEnter(wData);
            }
            int status = onExecute(wData);
            if (status != TBTRunningStatus.EXECUTING)
            {
                // Finished: the leaf is ready again, so the next Update starts it anew.
                context.State = STATE_READY;
                onExit(wData, status);
                return TBTRunningStatus.FINISHED;
            }
            return TBTRunningStatus.EXECUTING;
        }

        protected sealed override void onTransition(TBTWorkingData wData)
        {
            LeafContext context = getContext<LeafContext>(wData);
            if (context.State == STATE_RUNNING)
            {
                context.State = STATE_READY;
                onExit(wData, TBTRunningStatus.TRANSITION);
            }
        }

        // The leaf's own data kept per working data (one object of type T for this leaf).
        protected T getUserContexData<T>(TBTWorkingData wData) where T : class, new()
        {
            LeafContext context = getContext<LeafContext>(wData);
            T data = context.UserData as T;
            if (data == null)
            {
                data = new T();
                context.UserData = data;
            }
            return data;
        }

        protected virtual void onEnter(TBTWorkingData wData)
        {
        }

        protected virtual int onExecute(TBTWorkingData wData)
        {
            return TBTRunningStatus.FINISHED;
        }

        protected virtual void onExit(TBTWorkingData wData, int runningStatus)
        {
        }
    }
}
