using UnityEngine;

/// <summary>
/// Plays the gate sound once each time the object is enabled, then disables the object after
/// timeToDisable seconds of real time.
/// </summary>
public class PlayGateSound : MonoBehaviour {

    public float timeToDisable;
    float tempTime;
    bool tempTimeStart;
    public AudioClip gateOpenSound;


	
	#region Built in methods

	// Use this for initialization
	void Start () {
        tempTimeStart = true;
        // Real time is used so that the time scale of the pause does not hold up the delay.
        tempTime = Time.realtimeSinceStartup;
	}
	
        // Update is called once per frame
        void Update()
        {
            if (tempTimeStart == true)
            {
                if (PlayerPrefs.GetInt("Sound") == 1)
                {
                    audio.PlayOneShot(gateOpenSound);
                }

                tempTimeStart = false;
                tempTime = Time.realtimeSinceStartup;
            }
            else if ((Time.realtimeSinceStartup - tempTime) > timeToDisable)
            {
                // Rearmed before disabling, so the sound plays again the next time the object is
                // enabled.
                tempTimeStart = true;
                gameObject.SetActive(false);
            }
        }
	#endregion
}
