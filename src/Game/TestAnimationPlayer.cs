/*
 * Test component that moves the object by the Animator's root motion. In each LateUpdate it
 * reads two child bones in coordinates relative to the object and writes them back as their local
 * pose. When the current state is flagged as mirrored, it mirrors them across x.
 */
using UnityEngine;

namespace Game {

	//检测骨骼位置信息
	class TestAnimationPlayer : MonoBehaviour {
		Animator _animator;
		
		Transform _ballJoint;
		Transform _movementJoint;
		
		
		void Start() {
			_ballJoint = transform.Find("Bone001");
			_movementJoint = transform.Find("Bone002");
			_animator = GetComponent<Animator>();
		}
		
		/// <summary>
		/// Because this method is defined, Unity hands root motion here, so the object follows
		/// rootPosition and rootRotation.
		/// </summary>
		void OnAnimatorMove() {
			transform.position = _animator.rootPosition;
			transform.rotation = _animator.rootRotation;
		}
		
		void LateUpdate() {
			var animatorState = _animator.GetCurrentAnimatorStateInfo(0);
			int animationIndex = AnimationNameDefinition.GetNameByHash(animatorState.shortNameHash);
			// A state hash unknown to AnimationNameDefinition gives a negative index, and the
			// bones are left untouched that frame.
			if( animationIndex < 0 ) return;
			
			
			// for ball
			{
				var worldPosition = _ballJoint.position;
				
				Vector3 relativePosition = transform.InverseTransformPoint(worldPosition);
				if (AnimationHelper.IsMirror(animationIndex) == true) {	// if mirror
					relativePosition.x *= -1;
				}
				_ballJoint.localPosition = relativePosition;
			}
			
			
			// for ball pose movemnet
			{
				Vector3 movementPosition = transform.InverseTransformPoint(_movementJoint.position);
				Quaternion movementRotation = Quaternion.Inverse(transform.rotation) * _movementJoint.rotation;
				
				if (AnimationHelper.IsMirror(animationIndex) == true) {	// if mirror
					movementPosition.x *= -1;
					
					Vector3 eulerAngles = movementRotation.eulerAngles;
					// The mirrored yaw is 180 minus the old yaw, e.g. 30 degrees becomes 150.
					eulerAngles.y = 180 - eulerAngles.y;
					
					movementRotation.eulerAngles = eulerAngles;
				}
				
				_movementJoint.localPosition = movementPosition;
				_movementJoint.localRotation = movementRotation;
			}
		}
	}

}
