/*
 * Runs up to five enemy waves in a level by activating pre-placed GameObjects. Start activates
 * wave1 and counts it. Update compares the kill count in the public static TotalSoildersKilled
 * with the number activated, and calls CreateNextWave when all are down. CreateNextWave either
 * activates the next wave, as Constants.LevelNo allows, or ends the level: it advances LevelNo and
 * StageNo in Constants and PlayerPrefs and shows the level-up or mission-completed panel.
 */
using UnityEngine;

public class WaveController : MonoBehaviour
{

	#region Local variables
	public GameObject[] wave1;
	public GameObject[] wave2;
	public GameObject[] wave3;
	public GameObject[] wave4;
	public GameObject[] wave5;
    public GameObject[] Players;
    public GameObject[] PlayerLooksAt;
	/// <summary>
	/// The highest wave started: 1 to 4, then 6 once wave5 has started.
	/// </summary>
	public static int presentWave;
	public static int TotalSoildersCreated;
    /// <summary>
    /// Starts at 1, so the real kill count is this minus 1 wherever it is read. A value of 1 means
    /// no kills and 6 means five.
    /// </summary>
    public static int TotalSoildersKilled=1;
	public UILabel totalSoildersLabel;
	public UILabel killedSoilderLabel;
	public UILabel waveMsgLabel;
    public UILabel generatedWaveMsg;
    public float waveGenerateMsgTime = 3;
    /// <summary>
    /// Set to real time, unaffected by time scale, whenever a wave starts.
    /// </summary>
    public float timeLastRecordForWaveGenerate=0;

    public GameObject levelUpPanel;
    public GameObject closeGateObject;
    public GameObject missionCompletedPanel;
    public GameObject number1;
    public GameObject number2;
    public GameObject number3;
    public GameObject OurAds;

    public GameObject waveClearMsg;
    public GameObject waveGenerateMsg;
    public GameObject PlayPanel;
	#endregion

	#region Built in methods
    
        void Start()
        {
            // The first wave is active at once and counts as created.
            for (int i = 0; i < wave1.Length; i++)
            {
                wave1[i].SetActive(true);
            }
            presentWave = 1;
            TotalSoildersCreated = 0;
            // These statics would otherwise keep their values across scene reloads, so they are
            // reset here.
            WaveController.TotalSoildersKilled = 1;
            timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
            waveMsgLabel.text = string.Empty;
            generatedWaveMsg.text = string.Empty;
            TotalSoildersCreated = wave1.Length;
            // Each player faces its matching look-at point, so both arrays need at least four
            // entries.
            Players[0].transform.LookAt(PlayerLooksAt[0].transform.position);
            Players[1].transform.LookAt(PlayerLooksAt[1].transform.position);
            Players[2].transform.LookAt(PlayerLooksAt[2].transform.position);
            Players[3].transform.LookAt(PlayerLooksAt[3].transform.position);
        }

        // Update is called once per frame
        void Update()
        {
            // Skipped while paused or slowed, so no wave starts and the labels stop updating.
            if (Time.timeScale == 1)
            {
                // Example: wave1 holds 5 soldiers, so 5 are created. When the counter reaches 6
                // (five kills), 5 >= 5 and the next wave starts.
                if ((WaveController.TotalSoildersKilled - 1) >= TotalSoildersCreated)
                {
                    CreateNextWave();
                }
                // With five kills out of five created, the labels read "5" and "/5".
                killedSoilderLabel.text = string.Empty + (WaveController.TotalSoildersKilled - 1);
                totalSoildersLabel.text = "/" + TotalSoildersCreated;
            }
        }


	#endregion

	#region User defined functions
        /// <summary>
        /// create next wave and increase level no if present wave is last wave
        /// </summary>
        void CreateNextWave()
        {
            if (Time.timeScale == 1)
            {
                // Another wave starts only while LevelNo is at least presentWave. For LevelNo 1 to
                // 5, level 1 plays waves 1 to 2, level 2 plays 1 to 3, level 3 plays 1 to 4, and
                // levels 4 and 5 play all five.
                if (Constants.LevelNo >= presentWave)
                {
                    Players[0].transform.LookAt(PlayerLooksAt[0].transform.position);
                    Players[1].transform.LookAt(PlayerLooksAt[1].transform.position);
                    Players[2].transform.LookAt(PlayerLooksAt[2].transform.position);
                    Players[3].transform.LookAt(PlayerLooksAt[3].transform.position);
                    if (presentWave == 1)
                    {
                        for (int i = 0; i < wave2.Length; i++)
                        {
                            wave2[i].SetActive(true);
                        }
                        timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
                        TotalSoildersCreated += wave2.Length;
                        presentWave = 2;
                    }
                    else if (presentWave == 2)
                    {
                        for (int i = 0; i < wave3.Length; i++)
                        {
                            wave3[i].SetActive(true);
                        }
                        print("level3===");
                        timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
                        TotalSoildersCreated += wave3.Length;
                        presentWave = 3;
                    }
                    else if (presentWave == 3)
                    {
                        for (int i = 0; i < wave4.Length; i++)
                        {
                            wave4[i].SetActive(true);
                        }
                        timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
                        TotalSoildersCreated += wave4.Length;
                        presentWave = 4;
                    }
                    else if (presentWave == 4)
                    {
                        for (int i = 0; i < wave5.Length; i++)
                        {
                            wave5[i].SetActive(true);
                        }
                        timeLastRecordForWaveGenerate = Time.realtimeSinceStartup;
                        TotalSoildersCreated += wave5.Length;
                        // Jumping to 6 makes presentWave exceed any LevelNo below 6 on the next
                        // call, which ends the level.
                        presentWave = 6;
                    }

                }
                else
                {
                    // Half speed makes Update's timeScale test fail, so this branch does not run
                    // again while the result panel is shown.
                    Time.timeScale = 0.5f;
                    Constants.LevelNo++;
                    // Level 6 wraps to level 1 of the next stage. Example: finishing level 5 of
                    // stage 1 saves level 1, moves to stage 2 and shows number1.
                    if (Constants.LevelNo == 6)
                    {
                        Constants.LevelNo = 1;
                        PlayerPrefs.SetInt("LevelNo", Constants.LevelNo);
                        Constants.StageNo++;
                        // Finishing stage 3 wraps the stage back to 1 in both PlayerPrefs and
                        // Constants and shows number3.
                        if (Constants.StageNo == 4)
                        {
                            PlayerPrefs.SetInt("StageNo", 1);
                            Constants.StageNo = PlayerPrefs.GetInt("StageNo");
                            number3.SetActive(true);
                            print("stag4 mission complete");
                            
                            AdsManager.ShowAdmobInterstitial();
                            PlayPanel.SetActive(false);
                            missionCompletedPanel.SetActive(true);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("StageNo", Constants.StageNo);

                            if (Constants.StageNo == 2)
                                number1.SetActive(true);
                            else if (Constants.StageNo == 3)
                                number2.SetActive(true);
                            print("stag23 mission complete");
                            AdsManager.ShowAdmobInterstitial();
                            PlayPanel.SetActive(false);
                            missionCompletedPanel.SetActive(true);
                            
                        }
                    }

                    else
                    {
                        PlayPanel.SetActive(false);
                        levelUpPanel.SetActive(true);
                        // A level-up within a stage stops time entirely; GamePlayController's
                        // next-level button reloads the scene and sets the scale back to 1.
                        Time.timeScale = 0;
                        // This saves the incremented level; the stage-change branch saved level 1
                        // instead.
                        PlayerPrefs.SetInt("LevelNo", Constants.LevelNo);
                        print("level complete");
                        AdsManager.ShowAdmobInterstitial();
                    }
                }
            }
        }
	#endregion
}
