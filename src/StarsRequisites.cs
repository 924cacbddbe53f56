/*
 * Asset holding star thresholds: for each world, a list of level requirements indexed by level id,
 * plus a list of special levels, each with one score and idol threshold and a diamond reward.
 * GameManager loads it from Resources and reads it through these lookups and direct list access.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StarsRequisites : ScriptableObject
{
    public bool specialLevelsFoldout;
    [SerializeField]
    public List<bool> foldoutControllers = new List<bool>();
    [SerializeField]
    public List<WorldStarsRequisites> worldStarsRequisites = new List<WorldStarsRequisites>();
    public List<SpecialLevelRequisites> specialLevelRequisites = new List<SpecialLevelRequisites>();

    [Serializable]
    public class TwoStarsRequisite
    {
        public int score;
        public int idols;
    }

    [Serializable]
    public class ThreeStarsRequisite
    {
        public int score;
        public int idols;
    }

    [Serializable]
    public class LevelRequisite
    {
        /// <summary>
        /// -1 means no next level; GetNextLevel also returns -1 when nothing matches.
        /// </summary>
        public int nextLevel = -1;
        public TwoStarsRequisite twoStarsRequisite;
        public ThreeStarsRequisite threeStarsRequisite;

        /// <summary>
        /// Both thresholds are created here, so a new entry starts with both requisites present.
        /// </summary>
        public LevelRequisite()
        {
            this.twoStarsRequisite = new TwoStarsRequisite();
            this.threeStarsRequisite = new ThreeStarsRequisite();
        }
    }

    [Serializable]
    public class WorldStarsRequisites
    {
        public World world;
        public List<LevelRequisite> levelRequisites;

        public WorldStarsRequisites()
        {
            this.levelRequisites = new List<LevelRequisite>();
        }
    }

    [Serializable]
    public class SpecialLevelRequisites
    {
        public int levelId;
        public int score;
        public int idols;
        public string levelName = "Special :D";
        public int diamondReward = 1;
        public int weaponId = -1;
        public int nextLevel = -1;
    }

    /// <summary>
    /// Linear search on levelId, not on list position. The first match wins, and null means none,
    /// which CheckStars treats as no star.
    /// </summary>
    public SpecialLevelRequisites GetSpecialLevelRequisites(int id)
    {
        for (int i = 0; i < this.specialLevelRequisites.Count; i++)
        {
            if (specialLevelRequisites[i].levelId == id)
            {
                return specialLevelRequisites[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the world entry and the level at position levelId. If several entries share a world,
    /// the first match returns.
    /// </summary>
    public int GetNextLevel(World world, uint levelId)
    {
        int total = worldStarsRequisites.Count;
        for (int i = 0; i < total; i++)
        {
            if (worldStarsRequisites[i].world == world)
            {
                int totalLevels = worldStarsRequisites[i].levelRequisites.Count;
                for (int j = 0; j < totalLevels; j++)
                {
                    if (j == levelId)
                    {
                        LevelRequisite requisite = worldStarsRequisites[i].levelRequisites[j];

                        return requisite.nextLevel;
                    }
                }
            }
        }

        return -1;
    }
}
