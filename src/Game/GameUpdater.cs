using UnityEngine;
using TsiU;
using GCore;

namespace Game
{
	/// <summary>
	/// Updates the network manager every fixed step
	/// </summary>
	public class GameUpdater : MonoBehaviour
	{
		private NetManager netinst = null;

		void Awake()
		{
			netinst = NetManager.Instance;
		}
		
		void FixedUpdate()
		{
			netinst.Update();
		}
	}
}
