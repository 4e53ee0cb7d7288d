/*
 * Describes one game mode for lists and menus: its name, abbreviation, description, id and the
 * rules processor that runs it. Serialisation normally fills every field. The constructors set
 * only the name, the description and optionally the processor, leaving the abbreviation and id
 * null.
 */
using System;
using UnityEngine;

namespace TELROLIX.Rules
{
    [Serializable]
    public class ModeDetails
    {
        [SerializeField] protected string m_Name;
        [SerializeField] protected string m_Abbreviation;
        [SerializeField] protected string m_Description;
        [SerializeField] protected string m_Id;
        [SerializeField] protected RulesProcessor m_RulesProcessor;


        public ModeDetails(string name, string description)
        {
            m_Name = name;
            m_Description = description;
        }

        public ModeDetails(string name, string description, RulesProcessor rulesProcessor)
        {
            m_Name = name;
            m_Description = description;
            m_RulesProcessor = rulesProcessor;
        }


        public string modeName { get { return m_Name; } }
        public string abbreviation { get { return m_Abbreviation; } }
        public string description { get { return m_Description; } }
        public string id { get { return m_Id; } }
        public RulesProcessor rulesProcessor { get { return m_RulesProcessor; } }
    }
}
