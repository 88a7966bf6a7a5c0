/*
 * Base for the match cameras: holds player, ball and target transforms plus the easing speeds, and
 * lazily caches the Camera component. LateUpdate calls the virtual Step, so subclasses move after
 * objects have updated this frame. Sync is a hook for jumping straight to the goal pose.
 */
using UnityEngine;

using TsiU;
using RennoTro;
using GCore;

namespace Game.Cameras
{
	public class CameraBase : MonoBehaviour
	{
		public float xspeed = 0.1f;
		public float yspeed = 0.1f;

		public float fov;
		public Transform player;
		public Transform ball;
        public Transform target;
		public AttackSide side;

		protected Camera _camera;
		
		public Camera Cam
		{
			get
			{
				if (_camera == null) { _camera = GetComponent<Camera>(); }
				return _camera;
			}
		}

		public virtual void Init(Transform player, Transform ball)
		{
			this.player = player;
			this.ball = ball;
			_camera = GetComponent<Camera>();
		}

		void LateUpdate()
		{
			Step();
		}

		protected virtual void Step()
		{
		}

		public virtual void Sync()
		{

		}
	}

}
