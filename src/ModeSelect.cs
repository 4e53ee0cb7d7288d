/*
 * Steps the create-game panel's mode choice through its ModeList, wrapping round at either end.
 */
using TELROLIX.Rules;
using UnityEngine;

public class ModeSelect : MonoBehaviour
{
    [SerializeField]
    protected ModeList m_ModeList;

    public int currentIndex { get; private set; }

    public void OnNextClick()
    {
        currentIndex = (currentIndex + 1) % m_ModeList.Count;
    }

    public void OnPreviousClick()
    {
        currentIndex = (currentIndex + m_ModeList.Count - 1) % m_ModeList.Count;
    }
}
