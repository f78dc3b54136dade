/*
 * Loads the saved SFX or Music volume into the slider and sends later slider changes to the
 * matching static MusicPlayer method. The value is set before the listener is added, so this
 * initial assignment does not call the handler; any other slider type gets neither.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bounce
{
    public class VolumeSlider : MonoBehaviour
    {
        private Slider _thisSlider;
        public SoundSliderType type;


        private void Start()
        {
            _thisSlider = GetComponent<Slider>();
        
            switch (type)
            {
                case SoundSliderType.SFX:
                    _thisSlider.value = Saving.SessionSaveData.SFXVolume;
                    _thisSlider.onValueChanged.AddListener(MusicPlayer.ChangeSFXVolume);
                    break;
                case SoundSliderType.Music:
                    _thisSlider.value = Saving.SessionSaveData.MusicVolume;
                    _thisSlider.onValueChanged.AddListener(MusicPlayer.ChangeSoundTrackVolume);
                    break;
            }
        }

        public void ChangeSFX(float value)
        {
        }

        public void ChangeMusic(float value)
        {
        }
    }
}
