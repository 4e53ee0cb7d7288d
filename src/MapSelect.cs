/*
 * Steps the create-game panel's map choice through its MapList, wrapping round at either end.
 */
using TELROLIX.Map;
using UnityEngine;

public class MapSelect : MonoBehaviour
{
    [SerializeField]
    protected MapList m_MapList;

    public int currentIndex { get; private set; }

    public void OnNextClick()
    {
        currentIndex = (currentIndex + 1) % m_MapList.Count;
    }

    public void OnPreviousClick()
    {
        currentIndex = (currentIndex + m_MapList.Count - 1) % m_MapList.Count;
    }
}
