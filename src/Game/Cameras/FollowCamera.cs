/*
 * Keeps the camera at a fixed offset from target, easing position and rotation toward the offset
 * point and the RelativeRot Euler angles on every LateUpdate, while Sync runs the same step and
 * then snaps to the goal. Step reads _camera, which only Init assigns, and target, which Init does
 * not set.
 */
using UnityEngine;

using TsiU;
using RennoTro;
using GCore;

namespace Game.Cameras
{
	public class FollowCamera : CameraBase
	{
		public Vector3 RelativePos = new Vector3(0, 1.97f, -9.24f);
		public Vector3 RelativeRot = new Vector3(1, 0, 0);
		Quaternion relatrot;

		Vector3 targetpos;
		Quaternion targetrot;

		public override void Init(Transform player, Transform ball)
		{
			base.Init(player, ball);
			relatrot = Quaternion.Euler(RelativeRot);
		}
		public override void Sync()
		{
			Step();
			_camera.transform.position = targetpos;
			_camera.transform.rotation = targetrot;
		}
		protected override void Step()
		{
			targetpos = target.transform.position + RelativePos;
			targetrot = Quaternion.Euler(RelativeRot);
			// Each frame covers a fixed fraction of the remaining gap: with xspeed 0.1 and a
			// 10-unit gap, the camera moves 1 unit, then 0.9, and so on. The speed therefore
			// depends on frame rate.
			_camera.transform.position = Vector3.Lerp(_camera.transform.position, targetpos, xspeed);
			_camera.transform.rotation = Quaternion.Lerp(_camera.transform.rotation, targetrot, yspeed);
		}
	}
}
