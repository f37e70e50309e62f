/*
 * Forwards demo button presses to TapticManager and logs each one; the int arguments set on the
 * buttons are cast straight to the feedback enums.
 */
using UnityEngine;

namespace TapticPlugin
{
    public class SampleUI : MonoBehaviour
    {
        public void OnNotificationClick(int index)
        {
            // The cast uses the numeric value, so each button's argument must equal the underlying
            // value of the wanted enum member.
            TapticManager.Notification((NotificationFeedback)index);
            
            Debug.LogFormat("notification {0}", index);
        }

        public void OnImpactClick(int index)
        {
            TapticManager.Impact((ImpactFeedback)index);
            
            Debug.LogFormat("impact {0}", index);
        }

        public void OnSelectionUpdate()
        {
            TapticManager.Selection();

            Debug.Log("selection");
        }
    }
}
