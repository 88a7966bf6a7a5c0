/*
 * Scene entry component: Awake registers it as the global instance, starts the AI toolkit and adds
 * GameUpdater. InitMatch creates the MatchUpdater container for match objects, and EndMatch resets
 * players and destroys that container.
 */
using UnityEngine;
using message;
using TsiU;

namespace Game
{
	/// <summary>
	/// App layer starter
	/// </summary>
	internal class GameStarter : MonoBehaviour
	{
		private static GameStarter _instance;
		private GameObject _matchContainer = null;
		
		public static GameStarter instance
		{
			get{ return _instance; }
		}
		
		void Awake ()
		{
			_instance = this;
			
			// 开启AI
			UnityAITookit.Init();

			gameObject.AddComponent<GameUpdater>();
		}

		void OnDestroy()
		{
			// 卸载AI
			UnityAITookit.Uninit();
		}

		public void InitMatch()
		{
			_matchContainer = new GameObject("MatchUpdater");
			_matchContainer.AddComponent<MatchUpdater>();
		}

		public void EndMatch()
		{
			MatchPlayerManager.Instance.Reset();
			// Destroying the container also destroys the objects parented to it, such as the ball.
			MonoBehaviour.Destroy(_matchContainer);
			_matchContainer = null;
		}

		public GameObject GetMatchContainer()
		{
			return _matchContainer;
		}
 	}
}
