/*
 * Samples cross-platform input into a float cache indexed by UserControlKey, zeroing small axis
 * values, and builds a ground-plane direction from the two axes. UserControlMapping turns each key
 * index into its input name for every query. A separate sampling clock lets callers limit
 * direction sampling to 20 times a second through IsSampleTimeExpired and UpdateNextSampleTime.
 */
using UnityEngine;
using GCore;



namespace Game
{
	/// <summary>
	/// Each index is one more than the last, so TOTAL_NUM is 6 and sizes both arrays. A key added
	/// before TOTAL_NUM also needs a name in the mapping constructor.
	/// </summary>
	internal class UserControlKey
	{
		public const int HORIZONTAL = 0;
		public const int VERTICAL = HORIZONTAL + 1;
		public const int ACTION1 = VERTICAL + 1;
		public const int ACTION2 = ACTION1 + 1;
		public const int ACTION3 = ACTION2 + 1;
		public const int ACTION4 = ACTION3 + 1;
		public const int TOTAL_NUM = ACTION4 + 1;
	}

	internal class UserControlMapping
	{
		public UserControlMapping()
		{
			_keyMapping[UserControlKey.HORIZONTAL] = "Horizontal";
			_keyMapping[UserControlKey.VERTICAL] = "Vertical";
			_keyMapping[UserControlKey.ACTION1] = "Action1"; 
			_keyMapping[UserControlKey.ACTION2] = "Action2";
			_keyMapping[UserControlKey.ACTION3] = "Action3";
			_keyMapping[UserControlKey.ACTION4] = "Action4";
		}

		public string GetKeyDesc(int key)
		{
			// An out-of-range key returns an empty name instead of throwing.
			if (key < 0 || key >= UserControlKey.TOTAL_NUM)
				return string.Empty;
			return _keyMapping[key];
		}
		private string[] _keyMapping = new string[UserControlKey.TOTAL_NUM];
	}

	internal class UserControl
	{
		public UserControl()
		{
			// nextSampleTime starts at 0, so the first expiry check at any non-negative gameTime
			// succeeds.
			_inputDirectionSampleRate = 20f;
			_nextSampleTime = 0;
			_deadZone = 0.05f;
		}

		/// <summary>
		/// The getter hands out the live array itself, so callers see later updates and any writes
		/// they make land in the cache.
		/// </summary>
		public float[] RawDataCache { get { return _rawDataCache; } private set { } }

		public void Update(float gameTime, float deltaTime)
		{
			_rawDataCache[UserControlKey.HORIZONTAL] = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(_ucMapping.GetKeyDesc(UserControlKey.HORIZONTAL));
			// Values with a magnitude below 0.05 become 0. For example, 0.04 is zeroed, while
			// exactly 0.05 gives 0 and so is kept.
			if ( Mathf.Abs(_rawDataCache[UserControlKey.HORIZONTAL]) - _deadZone < 0 ) {
				_rawDataCache[UserControlKey.HORIZONTAL] = 0;
			}
			_rawDataCache[UserControlKey.VERTICAL] = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(_ucMapping.GetKeyDesc(UserControlKey.VERTICAL));
			if (Mathf.Abs(_rawDataCache[UserControlKey.VERTICAL]) - _deadZone < 0) {
				_rawDataCache[UserControlKey.VERTICAL] = 0;
			}
			// y stays 0 and the vector is not normalized, so a diagonal with both axes at 1 has a
			// length of about 1.414.
			_direction.x = _rawDataCache[UserControlKey.HORIZONTAL];
			_direction.z = _rawDataCache[UserControlKey.VERTICAL];
			// Buttons are stored as held state, 1 or 0, so presses and releases must be queried
			// with IsButtonJustPressed and IsButtonJustReleased.
			_rawDataCache[UserControlKey.ACTION1] = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton(_ucMapping.GetKeyDesc(UserControlKey.ACTION1)) ? 1 : 0;
			_rawDataCache[UserControlKey.ACTION2] = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton(_ucMapping.GetKeyDesc(UserControlKey.ACTION2)) ? 1 : 0;
			_rawDataCache[UserControlKey.ACTION3] = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton(_ucMapping.GetKeyDesc(UserControlKey.ACTION3)) ? 1 : 0;
			_rawDataCache[UserControlKey.ACTION4] = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton(_ucMapping.GetKeyDesc(UserControlKey.ACTION4)) ? 1 : 0;
		}

		public bool IsButtonJustPressed(int key)
		{
			return UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown(_ucMapping.GetKeyDesc(key));
		}

		public bool IsButtonJustReleased(int key)
		{
			return UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonUp(_ucMapping.GetKeyDesc(key));
		}

		public Vector3 GetDirection()
		{
			return _direction;
		}

		/// <summary>
		/// Combines the camera's right and forward, each passed through Vector3ZeroY, weighted by
		/// the horizontal and vertical input.
		/// </summary>
		public Vector3 GetShiftedDirectionWithCamera(Camera camera)
		{
			return camera.transform.right.Vector3ZeroY() * _direction.x
				+ camera.transform.forward.Vector3ZeroY() * _direction.z;
		}
		public bool IsSampleTimeExpired(float gameTime)
		{
			return gameTime >= _nextSampleTime;
		}

		public void UpdateNextSampleTime(float gameTime)
		{
			// Advances by 1/20 = 0.05 s but never falls behind gameTime. With next at 1.00 and
			// gameTime 1.02, next becomes 1.05. After a pause, with next at 1.05 and gameTime 3.0,
			// next becomes 3.0, so there is no burst of catch-up samples.
			_nextSampleTime = Mathf.Max(_nextSampleTime + 1.0f / _inputDirectionSampleRate, gameTime);
		}


		private float[] _rawDataCache = new float[UserControlKey.TOTAL_NUM];
		private Vector3 _direction = new Vector3();

		private UserControlMapping _ucMapping = new UserControlMapping();
		private float _inputDirectionSampleRate;
		private float _nextSampleTime;
		private float _deadZone;
	}
}
