/*
 * Acts as a localization callback: it replaces the {PLAYER_COLOR} placeholder in the translation
 * being applied with the translated Color/Red term, and does nothing for an empty translation.
 */
using UnityEngine; 

namespace I2.Loc
{

    public class CallbackNotification : MonoBehaviour
    {
        public void OnModifyLocalization ()
        {
            if (string.IsNullOrEmpty (Localize.MainTranslation))
                return;

            // Retrieve the [Color/Red] Translation
            string NameColor = LocalizationManager.GetTranslation("Color/Red");

            // Replace {PLAYER_COLOR} with the color name
            Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", NameColor);
        } 
    }
}
