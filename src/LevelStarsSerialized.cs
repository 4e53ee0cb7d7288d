/*
 * Groups each level's star Images, with twelve level slots by default.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class LevelStarsSerialized
{
    [System.Serializable]
    public struct LevelStar
    {
        public Image[] stars;
    }
    public LevelStar[] level = new LevelStar[12];
}
