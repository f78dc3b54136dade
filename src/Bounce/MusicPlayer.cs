using FMODUnity;
using Transformation;

namespace Bounce
{
    /// <summary>
    /// The volume sliders' listeners: each sets its VCA and keeps the volume in the save.
    /// </summary>
    public static class MusicPlayer
    {
        public static void ChangeSFXVolume(float volume)
        {
            RuntimeManager.GetVCA(Constants.SFXVCAPath).setVolume(volume);
            Saving.SessionSaveData.SFXVolume = volume;
            Saving.SaveData();
        }

        public static void ChangeSoundTrackVolume(float volume)
        {
            RuntimeManager.GetVCA(Constants.MusicVCAPath).setVolume(volume);
            Saving.SessionSaveData.MusicVolume = volume;
            Saving.SaveData();
        }
    }
}
