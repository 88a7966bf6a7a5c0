/*
 * Sets the player's skinned mesh material to render queue 3999 and turns `_UsingGrayScale` off for
 * own-team players and on for all others. This is applied in `Start` and again whenever
 * `EnableShadow` is assigned.
 */
using UnityEngine;

namespace Game
{
	public class PlayerSkin : MonoBehaviour
	{
		private MatchPlayer player;
		private static Color Gray=  new Color(0.63671875f, 0.63671875f, 0.63671875f, 1);

		bool _EnableShadow;
        public bool EnableShadow{
			get{
				return _EnableShadow;
			}
			set{
				_EnableShadow = value;
				// Assigning any value re-runs `UpdateMaterial`, even the same value.
				UpdateMaterial();
			}
		}
        void Awake()
        {
			SkinnedMeshRenderer smr = transform.GetComponentInChildren<SkinnedMeshRenderer>();
			smr.material.renderQueue = 3999;
			player = GetComponent<MatchPlayer>();
        }

        void Start()
        {
			UpdateMaterial();
        }

		void UpdateMaterial()
		{
			Material mainM = transform.GetComponentInChildren<SkinnedMeshRenderer>().material;
			
			if(Singleton<MatchData>.Instance.IsSelfTeam(player.PlayerID))
			{
				mainM.SetFloat("_UsingGrayScale", 0);
			}
			else
			{
				mainM.SetFloat("_UsingGrayScale", 1);
			}
		}
	}
}
