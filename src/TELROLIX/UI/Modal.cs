/*
 * Base for simple dialogs that are shown and hidden by switching their GameObject on and off.
 */
using UnityEngine;

namespace TELROLIX.UI
{
    public class Modal : MonoBehaviour
    {
        /// <summary>
        /// Not assigned here. While it is null, the interactivity methods do nothing, so a subclass
        /// must set it for Show to re-enable input.
        /// </summary>
        protected CanvasGroup m_CanvasGroup;

        public virtual void CloseModal()
        {
            gameObject.SetActive(false);
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
            EnableInteractivity();
        }

        protected virtual void EnableInteractivity()
        {
            if (m_CanvasGroup != null)
                m_CanvasGroup.interactable = true;
        }

        protected virtual void DisableInteractivity()
        {
            if (m_CanvasGroup != null)
                m_CanvasGroup.interactable = false;
        }
    }
}
