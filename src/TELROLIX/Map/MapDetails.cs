/*
 * Holds one map's inspector-set data: display name, scene name to load, id, preview image and
 * music. The serialised fields reach other code only through read-only properties.
 */
using System;
using UnityEngine;

namespace TELROLIX.Map
{
    [Serializable]
    public class MapDetails
    {
        [SerializeField] protected string m_Name;
        [SerializeField] protected string m_SceneName;
        [SerializeField] protected string m_Id;
        [SerializeField] protected Sprite m_Image;
        [SerializeField] protected AudioClip m_LevelMusic;


        public string name { get { return m_Name; } }
        public string sceneName { get { return m_SceneName; } }
        public string id { get { return m_Id; } }
        public Sprite image { get { return m_Image; } }
        public AudioClip levelMusic { get { return m_LevelMusic; } }
    }
}
