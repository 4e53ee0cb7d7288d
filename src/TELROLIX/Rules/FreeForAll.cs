/*
 * Free-for-all rules with an inspector-set kill limit that defaults to 20.
 */
using UnityEngine;

namespace TELROLIX.Rules
{
    public class FreeForAll : RulesProcessor
    {
        [SerializeField]
        protected int m_KillLimit = 20;
    }
}
