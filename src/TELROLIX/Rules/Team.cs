/*
 * Serialised team record with a name, colour and score. The name is returned upper-cased, and the
 * score starts at zero and rises by one per IncrementScore call.
 */
using UnityEngine;

namespace TELROLIX.Rules
{
    [System.Serializable]
    public class Team
    {
        [SerializeField]
        protected string m_TeamName;
        [SerializeField]
        protected Color m_TeamColor;
        int m_Score;

        public Color teamColor { get { return m_TeamColor; } }
        public string teamName { get { return m_TeamName.ToUpperInvariant(); } }
        public int score { get { return m_Score; } }

        public void IncrementScore() { m_Score++; }
    }
}
