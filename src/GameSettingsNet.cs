/*
 * Holds the map and mode chosen for the online match, picked by index from its MapList and ModeList.
 */
using TELROLIX.Map;
using TELROLIX.Rules;
using TELROLIX.Utilities;
using UnityEngine;

public class GameSettingsNet : Singleton<GameSettingsNet>
{
    [SerializeField]
    protected MapList m_MapList;
    [SerializeField]
    protected ModeList m_ModeList;

    public MapDetails map { get; private set; }
    public ModeDetails mode { get; private set; }

    public void SetMapIndex(int index)
    {
        map = m_MapList[index];
    }

    public void SetModeIndex(int index)
    {
        mode = m_ModeList[index];
    }
}
