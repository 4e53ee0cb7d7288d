/*
 * Asset holding the selectable game modes, created from the Modes menu. The indexer throws for any
 * index outside 0 to Count − 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELROLIX.Rules
{
    [Serializable]
    [CreateAssetMenu(fileName = "ModeList", menuName = "Modes/Create/Mode List", order = 1)]
    public class ModeList : ScriptableObject
    {
        [SerializeField]
        protected List<ModeDetails> m_Modes;

        public ModeDetails this[int index] { get { return m_Modes[index]; } }
        public int Count { get { return m_Modes.Count; } }
    }
}
