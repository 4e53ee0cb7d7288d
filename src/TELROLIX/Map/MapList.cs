/*
 * Stores map entries in a ScriptableObject asset created from the Maps menu, with read-only
 * indexing and count. The generic base lets a MapDetails subtype reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELROLIX.Map
{
    public abstract class MapListBase<T> : ScriptableObject where T : MapDetails
    {
        [SerializeField]
        private List<T> m_Details;

        protected MapListBase() { }

        public T this[int index] { get { return m_Details[index]; } }
        public int Count { get { return m_Details.Count; } }
    }

    [CreateAssetMenu(fileName = "MapList", menuName = "Maps/Create List", order = 1)]
    public class MapList : MapListBase<MapDetails>
    {

    }
}
