/*
 * Turns the camera toward the ball, covering 5% of the remaining rotation each LateUpdate, while
 * Sync faces the ball at once.
 */
using UnityEngine;

using TsiU;
using RennoTro;

namespace Game.Cameras
{
	public class LookAtCamera : CameraBase
	{
		protected override void Step()
		{
			Quaternion oldrot = _camera.transform.rotation;
			_camera.transform.LookAt(ball);
			_camera.transform.rotation = Quaternion.Lerp(oldrot, _camera.transform.rotation, 0.05f);
		}
		public override void Sync()
		{
			_camera.transform.LookAt(ball);
		}
	}
}
