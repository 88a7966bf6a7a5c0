/*
 * Keeps the match clock by adding Unity's frame delta each playing frame, recording the previous
 * total first. RealTime is a separate integer that decides the half. Init zeroes the clock.
 */
using GCore;
using UnityEngine;
using RennoTro;
namespace Game
{
    public class MatchTimer : TsiU.TSingleton<MatchTimer>
    {
        public int RealTime = 0;
        public float GameTime { get; private set; }

        public float LastGameTime { get; private set; }
        public float DeltaTime { get; private set; }

        public float TimeScale { get { return Time.timeScale; } }

        public int ServerSyncInterval { get; set; }

        /// <summary>
        /// Example: with MatchTotalTime 90, this turns true once RealTime reaches 45.
        /// </summary>
        public bool SecondHalf { get { return RealTime >= Singleton<GameData>.Instance.MatchTotalTime/2f; } }
        /// <summary>
        /// init timer
        /// </summary>
        public void Init()
        {
            GameTime = 0;
            DeltaTime = 0;
        }

        /// <summary>
        /// update the total time and the delta time.
        /// </summary>
        public void UpdateTime()
        {
            DeltaTime = Time.deltaTime;
            LastGameTime = GameTime;
            GameTime += DeltaTime;
        }

    }
}
