/*
 * Whenever the lobby match details change, copies the current map and mode selector indices into
 * the shared GameSettingsNet singleton.
 */
using Prototype.NetworkLobby;
using TELROLIX.Utilities;
using UnityEngine;

public class CreateGame : MonoBehaviour
{
    [SerializeField]
    protected MapSelect m_MapSelect;
    [SerializeField]
    protected ModeSelect m_ModeSelect;

    public void OnDetailsChanged()
    {
        GameSettingsNet instance = Singleton<GameSettingsNet>.s_Instance;
        instance.SetMapIndex(m_MapSelect.currentIndex);
        instance.SetModeIndex(m_ModeSelect.currentIndex);
    }
}
