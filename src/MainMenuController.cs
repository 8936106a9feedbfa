/*
 * Runs the main menu. Start sets the stage and level numbers, hides the progress bar and hooks
 * both buttons to MyClick. Play starts an asynchronous scene load whose progress Update shows on
 * the bar, and Escape quits.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

    public GameObject playButton;
    public GameObject moreGamesButton;
    public UISlider progressBar;
    public AudioSource[] audioListener;
    AsyncOperation async;
    /// <summary>
    /// Once a load starts, further clicks are ignored, so a second press cannot start another load.
    /// </summary>
    bool loading;

        #region Built in methods

        // Use this for initialization
        void Start()
        {
            Constants.SetStageAndLevelNumber();
            loading = false;
            progressBar.gameObject.SetActive(false);
            UIEventListener.Get(playButton).onClick += MyClick;
            UIEventListener.Get(moreGamesButton).onClick += MyClick;
            AdsManager.ShowBanner();
       }


        void MyClick(GameObject TempGO)
        {
            if (!loading)
            {
                if (TempGO.name == playButton.name)
                {
                    loading = true;
                    progressBar.gameObject.SetActive(true);
                   // Scene 0 loads scene 1; any other scene loads scene 0.
                   if (Application.loadedLevel == 0)
                       async= Application.LoadLevelAsync(1);
                   else
                        async=Application.LoadLevelAsync(0);
                }
                else if (TempGO.name == moreGamesButton.name)

                {
                    Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
                }
            }
        }
	
        // Update is called once per frame
        void Update()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
            if (loading)
            {
                // Async load progress stops at 0.9 until the scene activates, so dividing by 0.9
                // maps it onto 0 to 1. Example: 0.45 shows as 0.5.
                progressBar.sliderValue = (async.progress/0.9f);
            }
        }
        #endregion
}
