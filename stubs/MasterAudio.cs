// Stand-in for Master Audio (DarkTonic.MasterAudio), which can't be had here: there is no audio
// device, so each call logs what it would play or fade.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sound, float volume = 1, float? pitch = null, float delay = 0)
        {
            Debug.Log($"[sound] {sound} (volume {volume}" + (pitch == null ? "" : $", pitch {pitch}") + (delay > 0 ? $", after {delay} s)" : ")"));
        }

        public static void FadeAllPlaylistsToVolume(float volume, float seconds)
        {
            Debug.Log($"[music] all playlists fade to {volume} over {seconds} s");
        }
    }
}
