// Replacement for DoozyUI: elements shown by activating their object, and game events handed to triggers.
using UnityEngine;

namespace DoozyUI
{
    public class UIElement : MonoBehaviour
    {
        public void Show(bool instantAction)
        {
            gameObject.SetActive(true);
        }

        public void Hide(bool instantAction)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Listens for one game event and sends the message of that name to its own object.
    /// </summary>
    public class UITrigger : MonoBehaviour
    {
        public string gameEvent;
    }

    public static class UIManager
    {
        public static void SendGameEvent(string gameEvent)
        {
            foreach (UITrigger trigger in Object.FindObjectsOfType<UITrigger>())
            {
                if (trigger.gameEvent == gameEvent)
                    trigger.gameObject.SendMessage(gameEvent);
            }
        }
    }
}
