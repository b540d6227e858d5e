/*
 * The game's sounds. The music and sound volumes (0 mutes) are kept in PlayerPrefs "mussic" and
 * "sound"; each cue plays its source, which the stand-in only marks as playing.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioSource misionSource;
    public AudioSource playerUpSource;

    /// <summary>
    /// A value of 0 mutes the music as well as zeroing its volume; the value is saved under the key
    /// "mussic", spelled as it stands.
    /// </summary>
    public void ChangeMusic(float value)
    {
        musicSource.volume = value;
        musicSource.mute = value == 0;
        PlayerPrefs.SetFloat("mussic", value);
    }

    /// <summary>
    /// Only soundSource takes the new volume; the mission and level-up sources take just the mute
    /// flag, so their own volume stays as set in the scene.
    /// </summary>
    public void ChangeSound(float value)
    {
        soundSource.volume = value;
        soundSource.mute = value == 0;
        misionSource.mute = value == 0;
        playerUpSource.mute = value == 0;
        PlayerPrefs.SetFloat("sound", value);
    }

    /// <summary>
    /// Every cue plays one of two shared sources, and the index arguments are not read, so
    /// Discover(0) and Discover(3) sound the same.
    /// </summary>
    public void OpenBgGame() { musicSource.Play(); }
    public void OpenBgStart() { musicSource.Play(); }
    public void CloseBg() { musicSource.Stop(); }
    public void BuyGold() { soundSource.Play(); }
    public void BuySeed() { soundSource.Play(); }
    public void Discover(int index) { soundSource.Play(); }
    public void GoldReach(int index) { soundSource.Play(); }
    public void OpenButtonBack() { soundSource.Play(); }
    public void OpenButtonNormal() { soundSource.Play(); }
    public void OpenHarvest() { soundSource.Play(); }
    public void OpenParty() { soundSource.Play(); }
    public void OpenPopUpParty() { soundSource.Play(); }
    public void OpenPopupRain() { soundSource.Play(); }
    public void Oto(int index) { soundSource.Play(); }
}
