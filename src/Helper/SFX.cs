/*
 * Plays the forward or back click clip once, without looping, on the "SFX" channel at the saved
 * sfx volume.
 */
namespace Helper
{
    public static class SFX
    {
         public static void ClickSound()
        {
            GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/click_fwd", "SFX", Singleton<OptionData>.Instance._data.sfxVol, false, null, 0f, false);
        }

        public static void ClickBackSound()
        {
            GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/click_back", "SFX", Singleton<OptionData>.Instance._data.sfxVol, false, null, 0f, false);
        }

    }

}
