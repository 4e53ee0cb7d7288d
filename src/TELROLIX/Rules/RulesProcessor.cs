/*
 * Base rules component that supplies the colour provider used for players.
 */
using UnityEngine;

namespace TELROLIX.Rules
{
    public class RulesProcessor : MonoBehaviour
    {
        protected UI.IColorProvider m_ColorProvider;

        /// <summary>
        /// The provider is created on the first call and reused afterwards. Subclasses can override
        /// SetupColorProvider to supply a different one.
        /// </summary>
        public UI.IColorProvider GetColorProvider()
        {
            SetupColorProvider();
            return m_ColorProvider;
        }

        protected virtual void SetupColorProvider()
        {
            if (m_ColorProvider == null)
                m_ColorProvider = new UI.PlayerColorProvider();
        }
    }
}
