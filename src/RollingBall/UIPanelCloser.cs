/*
 * Closes a panel when its close button is clicked and can reopen an object, playing the button
 * sound through SoundManager and toggling objects through UIManager.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using RollingBall.UIInput;
using RollingBall.SoundSystem;

namespace RollingBall
{
    class UIPanelCloser : MonoBehaviour
    {
        Button btn;

        void Start()
        {
            btn = GetComponent<Button>();
            // The click handler is wired in code, so the button needs no inspector onClick entry
            // for closing.
            btn.onClick.AddListener(DeactivateGameObject);
        }

        public void DeactivateGameObject()
        {
            SoundManager.PlaySoundUI("BtnSound");
            // Hides the parent rather than this object, so the script belongs on a button placed
            // directly inside the panel it closes.
            UIManager.Instance.ActiveGameObject(transform.parent.gameObject, false);
        }

        public void ActivateGameObject()
        {
            SoundManager.PlaySoundUI("BtnSound");
            // Unlike DeactivateGameObject, this shows this object itself, not its parent.
            UIManager.Instance.ActiveGameObject(gameObject, true);
        }
    }
}
