/*
 * Hands out player colours from a fixed palette and tracks which palette indices are claimed, so
 * lobby players get distinct colours until Reset clears the claims.
 */
using System;
using Prototype.NetworkLobby;
using System.Collections.Generic;
using UnityEngine;

namespace TELROLIX.UI
{
    public class PlayerColorProvider : IColorProvider
    {
        List<int> m_ColorsInUse;
        Color[] m_Colors;

        public PlayerColorProvider()
        {
            m_Colors = new Color[] {
                Color.magenta,
                Color.red,
                Color.cyan,
                Color.green,
                Color.yellow,
                Color.gray,
                Color.white,
                new Color(1, 0.5f, 0),
                new Color(0.785f, 1, 0),
                new Color(0, 1, 0.647f),
            };

            m_ColorsInUse = new List<int>();
        }

        /// <summary>
        /// Moves the player to the next unclaimed palette colour after its current one, wrapping
        /// round at the end. A player whose colour is in the palette first releases it, so that
        /// colour can come back if nothing else is free. An unknown colour starts from a random
        /// index. Example: the player is cyan (index 2) and index 3 is claimed, so 2 is freed, 3 is
        /// skipped, and 4 (yellow) is claimed and returned.
        /// </summary>
        public Color ServerGetColor(LobbyPlayer player)
        {
            var playerColor = player.playerColor;
            var index = Array.IndexOf(m_Colors, playerColor);

            if (index == -1)
                index = UnityEngine.Random.Range(0, m_Colors.Length);
            else
                m_ColorsInUse.Remove(index);

            var newIndex = index;

            var availableColorIndex = false;
            while (!availableColorIndex)
            {
                newIndex++;

                if (newIndex == m_Colors.Length)
                    newIndex = 0;

                if (!m_ColorsInUse.Contains(newIndex))
                {
                    availableColorIndex = true;
                    m_ColorsInUse.Add(newIndex);
                }
            }

            return m_Colors[newIndex];
        }

        /// <summary>
        /// Releases every claim, so the next assignments can reuse any colour.
        /// </summary>
        public void Reset()
        {
            m_ColorsInUse.Clear();
        }
    }
}
