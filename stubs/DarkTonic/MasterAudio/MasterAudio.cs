// Replacement for Master Audio: there is no audio device here, so sound events and music volume are printed.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void FireCustomEvent(string customEventName, Transform eventOrigin, bool logDupe)
        {
            Debug.Log("Sound: " + customEventName);
        }

        public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime)
        {
            Debug.Log("Music volume: " + targetVolume);
        }
    }
}
