/*
 * Maps an Animator state's name hash back to the animation id it was named after: the player
 * controllers name their states by id ("9000", "130", ...). The known ids are those of the
 * animation config and of the loaded animation timing table; an unknown hash gives -1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class AnimationNameDefinition
    {
        private static Dictionary<int, int> idByHash;
        private static int knownCount = -1;

        public static int GetNameByHash(int hash)
        {
            if (idByHash == null || knownCount != CountKnown())
            {
                Build();
            }
            int id;
            return idByHash.TryGetValue(hash, out id) ? id : -1;
        }

        private static int CountKnown()
        {
            int count = RennoTro.AnimationDataLoader.GetAllActions().Count;
            if (ConfigManager.animationConfig != null)
            {
                count += ConfigManager.animationConfig.GetList().Count;
            }
            return count;
        }

        private static void Build()
        {
            idByHash = new Dictionary<int, int>();
            foreach (int id in RennoTro.AnimationDataLoader.GetAllActions().Keys)
            {
                idByHash[Animator.StringToHash(id.ToString())] = id;
            }
            if (ConfigManager.animationConfig != null)
            {
                foreach (AnimationConfig cfg in ConfigManager.animationConfig.GetList())
                {
                    idByHash[Animator.StringToHash(cfg.ID.ToString())] = cfg.ID;
                }
            }
            knownCount = CountKnown();
        }
    }
}
