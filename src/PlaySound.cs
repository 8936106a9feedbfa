/*
 * Keeps the effects and music settings in PlayerPrefs and shows the matching on/off button pairs.
 * "Sound" controls the effects other scripts check, "BGSound" controls the music on this object's
 * AudioSource, and "SoundSet" records that defaults were written. A click swaps which button of a
 * pair is visible and saves the new value.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

    public AudioSource Audiosource;
    public GameObject BGMusicOn;
    public GameObject BGMusicOff;

    public GameObject soundOnButton;
    public GameObject soundOffButton;
    
	#region Built in methods
    // Use this for initialization
    void Start()
    {
        Audiosource = transform.GetComponent<AudioSource>();
        // On first run "Sound" and "SoundSet" both read 0, so the else branch writes 1 to all
        // three keys and shows effects as on. After the player turns effects off, "SoundSet" is 1
        // and the off button stays visible.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            soundOnButton.SetActive(true);
            soundOffButton.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.GetInt("SoundSet") == 1)
            {
                soundOnButton.SetActive(false);
                soundOffButton.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetInt("SoundSet", 1);
                PlayerPrefs.SetInt("Sound", 1);
                PlayerPrefs.SetInt("BGSound", 1);
                soundOnButton.SetActive(true);
                soundOffButton.SetActive(false);
            }
        }

        // The music pair shows the saved "BGSound" setting.
        BGMusicOn.SetActive(PlayerPrefs.GetInt("BGSound") == 1);
        BGMusicOff.SetActive(PlayerPrefs.GetInt("BGSound") != 1);

        // Music is not started automatically in scene 1; in other scenes it plays when "BGSound"
        // is 1.
        if (Application.loadedLevel != 1)
        {
            
            if (PlayerPrefs.GetInt("BGSound") == 1)
                Audiosource.Play();
        }

		UIEventListener.Get(soundOnButton).onClick +=MyClick;
		UIEventListener.Get(soundOffButton).onClick +=MyClick;
		UIEventListener.Get(BGMusicOn).onClick +=MyClick;
		UIEventListener.Get(BGMusicOff).onClick +=MyClick;
    }

    void MyClick(GameObject GO)
    {

        if (GO.name == BGMusicOff.name)
        {
            BGMusicOff.SetActive(false);
            BGMusicOn.SetActive(true);
            PlayerPrefs.SetInt("BGSound", 1);
            Audiosource.Play();
        }
        else if (GO.name == BGMusicOn.name)
        {
            BGMusicOn.SetActive(false);
            BGMusicOff.SetActive(true);
            PlayerPrefs.SetInt("BGSound", 0);
            Audiosource.Stop();
        }
        else if (GO.name == soundOnButton.name)
        {
            // The visible button shows the current state, so clicking the "on" button turns
            // effects off, and the reverse.
            PlayerPrefs.SetInt("Sound", 0);
            soundOnButton.SetActive(false);
            soundOffButton.SetActive(true);


        }
        else if (GO.name == soundOffButton.name)
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundOffButton.SetActive(false);
            soundOnButton.SetActive(true);
        }

    }
	#endregion

}
