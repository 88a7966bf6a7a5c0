/*
 * Plain holders that pair a received movement, animation or ball-movement message with an int
 * timestamp; each class only stores its two constructor arguments in public fields, which stay
 * writable afterwards.
 */
using message;

namespace Game
{
    public sealed class MovementEvent
    {
        public p_movement_event data;
		public int timestamp;

		public MovementEvent(p_movement_event data, int timestamp) {
			this.data = data;
			this.timestamp = timestamp;
		}
    }

    public sealed class AnimationEvent
    {
        public p_animation_event data;
        public int timestamp;

        public AnimationEvent(p_animation_event data, int timestamp)
        {
            this.data = data;
            this.timestamp = timestamp;
        }
    }

    public sealed class BallMovementEvent
    {
        public p_ball_movement_event data;
		public int timestamp;

		public BallMovementEvent(p_ball_movement_event data, int timestamp) {
			this.data = data;
			this.timestamp = timestamp;
		}
    }
}
