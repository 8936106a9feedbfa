/*
 * Runs the in-game HUD for a scene with four switchable player positions and one defended target.
 * Start resets the five health values and the per-position weapon memory, and hooks every button
 * to MyClick, or MyPress for the shoot button. MyClick tells buttons apart by name and sends
 * weapon commands by SendMessage to the object tagged "WeaponManager". It also pauses through
 * Time.timeScale and reloads scenes. The damage handlers lower the health values; Update, only at
 * timeScale 1, shows them on the sliders and opens the game-over panel once any reaches zero.
 * AddHealth raises all five, capped at 100.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {

	#region Local variables

    public GameObject pauseButton;
    public GameObject resumeButton;
    public GameObject replayButton;
    public GameObject mainMenuButton;
    public GameObject pausePanel;
    public GameObject playerControlObject;
    public GameObject changeWeaponButton;
    public GameObject shootButton;
    public GameObject zoomButton;
    public GameObject player1Button;
    public GameObject player2Button;
    public GameObject player3Button;
    public GameObject player4Button;
    /// <summary>
    /// Indexes 0 to 3 belong to the four positions and index 4 to the target; each is sent
    /// "BlinkSpriteMethod" when its owner is hit, so at least five entries are needed.
    /// </summary>
    public GameObject[] blinkObject;
    public GameObject mainMenuFromLosePanel;
    public GameObject mainMenuFromLevelUp;
    public GameObject nextLevelButton;
    public GameObject retryLevelButton;
    public UISlider player1DamageBar;
    public UISlider player2DamageBar;
    public UISlider player3DamageBar;
    public UISlider player4DamageBar;
    public UISlider TargetObjectDamageBar;
    public GameObject gameOverPanel;
    /// <summary>
    /// Only the entry at selectedPlayer is kept active; Start and each player button refresh the
    /// whole array.
    /// </summary>
    public GameObject[] selectedPlayerSprites;
    /// <summary>
    /// The four stations the control object moves between, indexed by selectedPlayer 0 to 3.
    /// </summary>
    public GameObject[] playerPositions;
    /// <summary>
    /// Overwritten in Start by the object tagged "WeaponManager"; every zoom, weapon and shoot
    /// command goes to it.
    /// </summary>
    public GameObject tempForReferenceGO;
    public GameObject GamePanel;
    bool pauseMenu= false;

    /// <summary>
    /// Health runs on a 0 to 100 scale and Update divides by 100 for the sliders, so 75 shows as
    /// 0.75. Damage is not clamped, so values can go below zero.
    /// </summary>
    float player1Health;
    float player2Health;
    float player3Health;
    float player4Health;
    float TargetHealth;

    /// <summary>
    /// Keeps the game-over sound, ad and panel switch to a single run, even though Update keeps
    /// finding a health at or below zero.
    /// </summary>
    bool GameOver = false;

	/// <summary>
	/// Index 0 to 3 into playerPositions, playersWeaponsOnLast and selectedPlayerSprites.
	/// </summary>
	int selectedPlayer = 0;

    /// <summary>
    /// The weapon index remembered for each position. It is saved from the "SelectedWeaponOfPlayer"
    /// pref when a position is left and sent back when that position is chosen again.
    /// </summary>
    public int[] playersWeaponsOnLast;

    public GameObject[] playerUnderAttackSprite;

    public AudioClip gateClosingSound;
    public GameObject ourAds;

    public GameObject blinkPlayer;
    public GameObject ImageCaptureButton;

    public AudioSource[] audioListener;

    /// <summary>
    /// Static, so the count carries over scene reloads and later screenshots get new names.
    /// </summary>
    static int imageCounter=0;
    #endregion
	
	#region Built in methods

        // Use this for initialization
        void Start()
        {
            // Whatever array the inspector held is replaced, so every position starts with weapon
            // 0.
            playersWeaponsOnLast = new int[4];
            playersWeaponsOnLast[0] = 0;
            playersWeaponsOnLast[1] = 0;
            playersWeaponsOnLast[2] = 0;
            playersWeaponsOnLast[3] = 0;


            GameOver = false;
            player1Health = 100;
            player2Health = 100; 
            player3Health = 100;
            player4Health = 100;
            TargetHealth = 100;
            pauseMenu = false;
            UIEventListener.Get(zoomButton).onClick += MyClick;
            UIEventListener.Get(shootButton).onPress += MyPress;
            UIEventListener.Get(changeWeaponButton).onClick += MyClick;

            UIEventListener.Get(resumeButton).onClick += MyClick;
            UIEventListener.Get(replayButton).onClick += MyClick;
            UIEventListener.Get(mainMenuButton).onClick += MyClick;
            UIEventListener.Get(pauseButton).onClick += MyClick;

            UIEventListener.Get(player1Button).onClick += MyClick;
            UIEventListener.Get(player2Button).onClick += MyClick;
            UIEventListener.Get(player3Button).onClick += MyClick;
            UIEventListener.Get(player4Button).onClick += MyClick;

            UIEventListener.Get(mainMenuFromLosePanel).onClick += MyClick;
            UIEventListener.Get(mainMenuFromLevelUp).onClick += MyClick;

            UIEventListener.Get(nextLevelButton).onClick += MyClick;
            UIEventListener.Get(retryLevelButton).onClick += MyClick;
            UIEventListener.Get(ImageCaptureButton).onClick += MyClick;

            // A reload can follow a pause (scale 0) or a game over (scale 0.5). Update only does
            // its work at exactly 1, so the scale is restored here.
            Time.timeScale = 1;
            pausePanel.SetActive(false);
            // Only the position is copied at start; the player buttons copy both position and
            // rotation.
            playerControlObject.transform.position = playerPositions[0].transform.position;
            selectedPlayer = 0;
            for(int i=0;i<selectedPlayerSprites.Length;i++)
            {
                if(i==selectedPlayer)
                    selectedPlayerSprites[i].SetActive(true);
                else
                    selectedPlayerSprites[i].SetActive(false);
            }

            tempForReferenceGO = GameObject.FindGameObjectWithTag("WeaponManager");
        }
	
        /// <summary>
        /// Buttons are matched by GameObject name, so each button needs a distinct name. The first
        /// matching branch wins.
        /// </summary>
        void	MyClick(GameObject tempGO)
        {
            //player 1 button clicked
            if (tempGO.name == player1Button.name)
            {
                // Zoom is cancelled before the view moves to another station.
                tempForReferenceGO.SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);

                // Order matters: the current weapon is stored under the old index before
                // selectedPlayer changes, then the new index's weapon is sent. Example: at
                // position 0 with pref value 2, pressing this stores 2 at index 0 and sends the
                // value held at index 0.
                playersWeaponsOnLast[selectedPlayer]=PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
                selectedPlayer = 0;

                tempForReferenceGO.SendMessage("SelectedWeaponUpdate", playersWeaponsOnLast[selectedPlayer], SendMessageOptions.DontRequireReceiver);
                // The control object takes the station's position and rotation; Update then writes
                // the control's rotation back to the station, so each station keeps its own aim.
                playerControlObject.transform.position = playerPositions[0].transform.position;
                playerControlObject.transform.rotation = playerPositions[0].transform.rotation;
                for (int i = 0; i < selectedPlayerSprites.Length; i++)
                {
                    if (i == selectedPlayer)
                        selectedPlayerSprites[i].SetActive(true);
                    else
                        selectedPlayerSprites[i].SetActive(false);
                }

            }
            //player2 button clicked
            else if (tempGO.name == player2Button.name)
            {
                // Same switch sequence as the player 1 button, using index 1.
                tempForReferenceGO.SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);

                playersWeaponsOnLast[selectedPlayer]=PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
                selectedPlayer = 1;
                
                tempForReferenceGO.SendMessage("SelectedWeaponUpdate", playersWeaponsOnLast[selectedPlayer], SendMessageOptions.DontRequireReceiver);
                playerControlObject.transform.position = playerPositions[1].transform.position;
                playerControlObject.transform.rotation = playerPositions[1].transform.rotation;
                for (int i = 0; i < selectedPlayerSprites.Length; i++)
                {
                    if (i == selectedPlayer)
                        selectedPlayerSprites[i].SetActive(true);
                    else
                        selectedPlayerSprites[i].SetActive(false);
                }

            }

            // player3 button clicked
            else if (tempGO.name == player3Button.name)
            {
                // Same switch sequence, using index 2.
                tempForReferenceGO.SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);

                playersWeaponsOnLast[selectedPlayer]=PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
                selectedPlayer = 2;
                
                tempForReferenceGO.SendMessage("SelectedWeaponUpdate", playersWeaponsOnLast[selectedPlayer], SendMessageOptions.DontRequireReceiver);
                playerControlObject.transform.position = playerPositions[2].transform.position;
                playerControlObject.transform.rotation = playerPositions[2].transform.rotation;
                for (int i = 0; i < selectedPlayerSprites.Length; i++)
                {
                    if (i == selectedPlayer)
                        selectedPlayerSprites[i].SetActive(true);
                    else
                        selectedPlayerSprites[i].SetActive(false);
                }

            }

            // player4 button clicked
            else if (tempGO.name == player4Button.name)
            {
                // Same switch sequence, using index 3.
                tempForReferenceGO.SendMessage("DisableZoom", SendMessageOptions.DontRequireReceiver);

                playersWeaponsOnLast[selectedPlayer]=PlayerPrefs.GetInt("SelectedWeaponOfPlayer");
                selectedPlayer = 3;
                
                tempForReferenceGO.SendMessage("SelectedWeaponUpdate", playersWeaponsOnLast[selectedPlayer], SendMessageOptions.DontRequireReceiver);
                playerControlObject.transform.position = playerPositions[3].transform.position;
                playerControlObject.transform.rotation = playerPositions[3].transform.rotation;
                for (int i = 0; i < selectedPlayerSprites.Length; i++)
                {
                    if (i == selectedPlayer)
                        selectedPlayerSprites[i].SetActive(true);
                    else
                        selectedPlayerSprites[i].SetActive(false);
                }
            }

            // if pause button clicked
            else if (tempGO.name == pauseButton.name)
            {
                // Pausing shows an interstitial ad and a banner; resume hides the banner again.
                AdsManager.ShowHeyzapInterstitial();

                AdsManager.ShowBanner();

                print("pause button");
                // The game panel and pause panel swap visibility, and resume swaps them back.
                GamePanel.SetActive(false);
                pausePanel.SetActive(true);
                // A scale of 0 stops the game clock, and the Update methods here only act when
                // timeScale is exactly 1.
                Time.timeScale = 0;
            }
            // if resume button clicked
            else if (tempGO.name == resumeButton.name)
            {
                AdsManager.HideBanner();

                // Restoring scale 1 lets Update resume its per-frame work.
                Time.timeScale = 1;
                // A "Sound" pref of 1 enables effects. Any other value, including 0 for a key
                // never set, plays nothing.
                if(PlayerPrefs.GetInt( "Sound" )==1)
                {
                    audio.PlayOneShot(gateClosingSound);
                }
                pausePanel.SetActive(false);
                GamePanel.SetActive(true);
            }
            // if replay button clicked
            else if (tempGO.name == replayButton.name || tempGO.name == retryLevelButton.name)
            {
                // Both buttons reload the current scene by index, which runs Start again and
                // resets every value here.
                Application.LoadLevel(Application.loadedLevel);
            }
                // if mainmenu button clicked
            else if(tempGO.name==mainMenuButton.name || tempGO.name == mainMenuFromLosePanel.name || tempGO.name == mainMenuFromLevelUp.name)
            {

                // All three main-menu buttons load scene index 0.
                Application.LoadLevel(0);
            }
            else if (tempGO.name == changeWeaponButton.name)
            {
                tempForReferenceGO.SendMessage("ChangeWeapon", SendMessageOptions.DontRequireReceiver);
            }
            else if (tempGO.name == zoomButton.name)
            {
                tempForReferenceGO.SendMessage("Zoom", SendMessageOptions.DontRequireReceiver);
            }
            else if (tempGO.name == nextLevelButton.name)
            {
                // Reloads the current scene by name. Time scale is set back to 1 because the
                // level-up panel stopped time at 0.
                Application.LoadLevel(Application.loadedLevelName);
                Time.timeScale = 1;
            }
            // capture image button clicked
            else if (tempGO.name == ImageCaptureButton.name)
            {
                // Files are named "Image" plus the counter, so the first is "Image0", then
                // "Image1". The factor 4 renders at four times the screen resolution.
                Application.CaptureScreenshot("Image"+imageCounter,4);
                imageCounter++;              

            }
            
        }
        /// <summary>
        /// Sends "Shoot" when the shoot button is pressed and "StopShoot" when it is released;
        /// presses from any other object do nothing.
        /// </summary>
        void MyPress(GameObject tempGO, bool ispressed)
        {
            if(ispressed)
            {
                if (tempGO.name == shootButton.name)
                {
                    tempForReferenceGO.SendMessage("Shoot", SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                if (tempGO.name == shootButton.name)
                {
                    tempForReferenceGO.SendMessage("StopShoot", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

		/// <summary>
		/// Every damage handler follows the same rule. If the hit position is the selected one and
		/// its health is already below 75, blinkPlayer flashes; otherwise that position's
		/// blinkObject flashes. The check uses health from before this hit. Example: at 80 health a
		/// hit of 10 flashes blinkObject[0], and the next hit, at 70, flashes blinkPlayer.
		/// </summary>
		void Player1Damaged(float damage)
		{
            {
                if (selectedPlayer == 0)
                {
                    if (player1Health < 75f)
                        blinkPlayer.SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                    else
                        blinkObject[0].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                }
                else
                    blinkObject[0].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                // Health is not clamped at zero; Update treats any value of zero or below as game
                // over.
                player1Health -= damage;
            }
            
		}
		/// <summary>
		/// Same rule as Player1Damaged, for index 1 and player2Health.
		/// </summary>
		void Player2Damaged(float damage)
		{
            {
                if (selectedPlayer == 1)
                {
                    if (player2Health < 75f)
                        blinkPlayer.SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                    else
                        blinkObject[1].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                }
                else
                    blinkObject[1].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                player2Health -= damage;
            }
		}
		/// <summary>
		/// Same rule, for index 2 and player3Health.
		/// </summary>
		void Player3Damaged(float damage)
		{
            {
                if (selectedPlayer == 2)
                {
                    if (player3Health < 75f)
                        blinkPlayer.SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                    else
                        blinkObject[2].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                }
                else
                    blinkObject[2].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                player3Health -= damage;
            }
		}
		/// <summary>
		/// Same rule, for index 3 and player4Health.
		/// </summary>
		void Player4Damaged(float damage)
		{
            {
                if (selectedPlayer == 3)
                {
                    if (player4Health < 75f)
                        blinkPlayer.SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                    else
                        blinkObject[3].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                }
                else
                    blinkObject[3].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
                player4Health -= damage;
            }
		}
		/// <summary>
		/// Damage to the target always flashes blinkObject[4], whichever position is selected.
		/// </summary>
		void TargetObject(float damage)
		{
            blinkObject[4].SendMessage("BlinkSpriteMethod", SendMessageOptions.DontRequireReceiver);
            TargetHealth -= damage;
		}
	// Update is called once per frame
    void Update()
    {
        // The exact test against 1 skips everything while paused (0) and after game over (0.5), so
        // the sliders freeze and the game-over block stops repeating.
        if (Time.timeScale == 1)
        {
            // Saves the control object's current aim into the active station, so it is restored
            // when that station is selected again.
            playerPositions[selectedPlayer].transform.rotation = playerControlObject.transform.rotation;

            player1DamageBar.sliderValue = player1Health / 100f;
            player2DamageBar.sliderValue = player2Health / 100f;
            player3DamageBar.sliderValue = player3Health / 100f;
            player4DamageBar.sliderValue = player4Health / 100f;
            TargetObjectDamageBar.sliderValue = TargetHealth / 100f;
            // The game ends when any of the five values reaches zero, not only the selected
            // position's.
            if (player1Health <= 0 || player2Health <= 0 || player3Health <= 0 || player4Health <= 0 || TargetHealth <= 0)
            {
                if(GameOver==false)
                {
                    if(PlayerPrefs.GetInt( "Sound" )==1)
                    {
                        audio.PlayOneShot(gateClosingSound);
                    }

                    AdsManager.ShowAdmobInterstitial();
                    AdsManager.ShowBanner();
                    GamePanel.SetActive(false);
                    gameOverPanel.SetActive(true);
                }
                // Half speed makes later frames fail the timeScale test above, so this block is
                // not re-entered.
                Time.timeScale = 0.5f;
                GameOver = true;

            }
        }

    }

    /// <summary>
    /// Invoked by name, as RecieveHealth does. It adds the same amount to all five values and caps
    /// each at 100. Example: 90 + 20 becomes 100, and -5 + 20 becomes 15.
    /// </summary>
    void AddHealth(float health)
    {
        player1Health += health;
        if (player1Health > 100)
            player1Health = 100;
        player2Health += health;
        if (player2Health > 100)
            player2Health = 100;
        player3Health += health;
        if (player3Health > 100)
            player3Health = 100;
        player4Health += health;
        if (player4Health > 100)
            player4Health = 100;
        TargetHealth += health;
        if (TargetHealth > 100)
            TargetHealth = 100;
    }

    #endregion
}
