/*
 * Runs one level of play: Awake picks the level saved under "level", shows it and places the
 * player, Update counts timeLeft down and OnGUI draws a centered sight. WinDialog, LoseDialog and
 * PauseDialog end play the same way: they clear static flags read by the gun, input, enemy and
 * sight code, then slide a panel in with iTween. That slide's completion calls OnShadeHidden to
 * freeze time and audio, and an ad routine is invoked shortly after. Resume undoes this; Restart,
 * NextLevel and LoadScene leave the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {



    public float sightSize = 1;
    public Texture2D sightTexture;

	public float timeLeft; //Amount of real life seconds of game time
	public Text timerText; //Reference to Text componen

	public GameObject pausePanel; 
	public GameObject losePanel;
	public GameObject winPanel;
    public static bool isSplashShow;
    public static bool isDraw;
    public static bool isWin;
    public static bool isLose;

	public GameObject enviroment;
	public GameObject[] enviromentLevel;

	public GameObject[] gameLevels;
	public GameObject[] playerstartPos;

	public GameObject player;
	public Text totalDeadText;

	public GameObject settingPanel;
	public GameObject soundON;
	public GameObject soundOFF;
	public GameObject musicOn;
	public GameObject musicOFF;
	//---------int variable-------------

	int eLevel;
	int gameLevel;
    int levelId;

	//-------------------------------

	void Awake()
    {
        AdsScript.ShowTopRightBanner();
        // The index is stored by MainMenu.SetLevel or NextLevel and must be valid in both
        // gameLevels and playerstartPos.
        gameLevel = PlayerPrefs.GetInt("level");
        gameLevels[gameLevel].SetActive(true);
		player.transform.position = playerstartPos[gameLevel].transform.position;
		player.transform.rotation = playerstartPos[gameLevel].transform.rotation;
        // Static fields survive scene loads, so a win or loss from the previous level is cleared
        // here.
        DamageManager.deadCount = 0;
        isWin = false;
        isLose = false;

    }
    void Start()
	{
		MainMenu.isLevelSelection = false;
		MainMenu.isMainMenu = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
        isSplashShow = false;
        isDraw = true;
            // Set true by MainMenu.SetLevel and false by MainMenu.Start.
            if (MainMenu.enviromentTrue == true) {
				enviroment.SetActive (true);
			} 
		}
	void Update(){
		// After a win the timer freezes, so running out of time can no longer trigger a loss.
		if (isWin) {
			return;
		}
		timeLeft -= Time.deltaTime;
		timerText.text = "" + Mathf.Round(timeLeft);
		if (timeLeft <= 0.0f)
		{
			// Called on every frame once time is up; LoseDialog's isLose guard makes only the
			// first call act.
			LoseDialog ();
		}

		// Shows a fixed number for each level index 0 to 22; any other index leaves the text as it
		// was.
		if (gameLevel == 0) {
			totalDeadText.text = "1";
		} else if (gameLevel == 1) {
			totalDeadText.text = "2";
		} else if (gameLevel == 2) {
			totalDeadText.text = "3";
		} else if (gameLevel == 3) {
			totalDeadText.text = "4";
		} else if (gameLevel == 4) {
			totalDeadText.text = "4";
		} else if (gameLevel == 5) {
			totalDeadText.text = "3";
		} else if (gameLevel == 6) {
			totalDeadText.text = "2";
		} else if (gameLevel == 7) {
			totalDeadText.text = "4";
		} else if (gameLevel == 8) {
			totalDeadText.text = "6";
		} else if (gameLevel == 9) {
			totalDeadText.text = "8";
		} else if (gameLevel == 10) {
			totalDeadText.text = "20";
		} else if (gameLevel == 11) {
			totalDeadText.text = "8";
		} else if (gameLevel == 12) {
			totalDeadText.text = "1";
		} else if (gameLevel == 13) {
			totalDeadText.text = "3";
		} else if (gameLevel == 14) {
			totalDeadText.text = "4";
		} else if (gameLevel == 15) {
			totalDeadText.text = "12";
		} else if (gameLevel == 16) {
			totalDeadText.text = "12";
		} else if (gameLevel == 17) {
			totalDeadText.text = "1";
		} else if (gameLevel == 18) {
			totalDeadText.text = "3";
		} else if (gameLevel == 19) {
			totalDeadText.text = "4";
		} else if (gameLevel == 20) {
			totalDeadText.text = "4";
		} else if (gameLevel == 21) {
			totalDeadText.text = "9";
		} else if (gameLevel == 22) {
			totalDeadText.text = "9";
		}
	}


	void OnGUI(){
        if (!isDraw)
        {
            return;
        }
   
        // The sight is scaled by sightSize and centered: a 64-pixel texture at sightSize 1.5 gives
        // a 96-pixel square whose corner sits 48 pixels left of and above the screen center.
        float size = sightTexture.width * sightSize;
        GUI.DrawTexture(new Rect(Screen.width / 2 - sightTexture.width * sightSize / 2, Screen.height / 2 - sightTexture.height * sightSize / 2, size, sightTexture.height * sightSize), sightTexture,ScaleMode.ScaleToFit);


		}
    /// <summary>
    /// iTween completion callback for the win, lose and pause panels: freezes time and audio once a
    /// panel has slid in.
    /// </summary>
    void OnShadeHidden()
	{
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}
	//------------------------win Dialog Box------------------------
	public void WinDialog(){
        levelId = PlayerPrefs.GetInt("level") + 1;
        // Writes the key MainMenu.Start reads to unlock level buttons: finishing level 3 stores
        // "4unlocked" as "true".
        PlayerPrefs.SetString(levelId + "unlocked", "true");
        FPSInputControllerMobile.isDraw = false;
        isDraw = false;
		Enemy.shouldAttack = false;
		Gun.Zooming = false;
		GunHanddle.shoudFire=false;
        isWin = true;
		print ("win");
		// The win panel slides vertically to mid-screen after a one-second delay; the lose and
		// pause panels slide horizontally.
		iTween.MoveTo (winPanel, iTween.Hash ("y", Screen.height / 2, "delay", 1f ,"oncomplete","OnShadeHidden","oncompletetarget",gameObject));
        Invoke("WinDialogAdss", 1);
	}
    //-----loseDialog----------------

    public void LoseDialog(){
        // Only the first call per level acts; Awake clears isLose.
        if (isLose)
        {
            return;
        }
        isLose = true;
        isDraw = false;
        Gun.Zooming = false;
        Enemy.shouldAttack = false;
		GunHanddle.shoudFire=false;
        FPSInputControllerMobile.isDraw = false;
		iTween.MoveTo (losePanel, iTween.Hash ("x", Screen.width / 2, "delay", 1f ,"oncomplete","OnShadeHidden","oncompletetarget",gameObject));
		print ("lOSE");
        Invoke("LoseDialogAdss", 1);
    }
    //------------------------pause Dialog-------------------
    public void PauseDialog(bool state)
	{
        FPSInputControllerMobile.isDraw = false;

        Gun.Zooming = false;
		Enemy.shouldAttack = false;
        isDraw = false;
		iTween.MoveTo (pausePanel, iTween.Hash ("x", Screen.width / 2, "oncomplete","OnShadeHidden","oncompletetarget",gameObject));
		// With state true, firing stops and time and audio freeze at once; otherwise they freeze
		// only when the slide ends through OnShadeHidden.
		if (state == true) {
			GunHanddle.shoudFire=false;
			AudioListener.volume = 0;
			Time.timeScale = 0;
		}
        Invoke("PauseDialogAdss", 0.8f);
    }
	public void Resume(){
		AdsScript.ShowTopRightBanner ();
		AdsScript.RemoveBottomRightNativeAd();
		AdsScript.RemoveTopRightNativeAd ();
		// Pushes the pause panel back off screen, undoing PauseDialog's slide.
		pausePanel.transform.position = new Vector2 (4000, 520);
		GunHanddle.shoudFire = true;
		Enemy.shouldAttack = true;
		AudioListener.volume = 1;
		Time.timeScale = 1;
		isDraw = true;
        FPSInputControllerMobile.isDraw = true;
    }
	public void Restart(){
		AdsScript.ShowTopRightBanner ();
		AdsScript.RemoveBottomRightNativeAd ();
		AdsScript.RemoveTopRightNativeAd ();
        DamageManager.deadCount = 0;
		PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level"));
		// Reloads GameScene with the same saved level.
		SceneManager.LoadScene ("GameScene");
		AudioListener.volume = 1;
	}
	public void NextLevel(int loadLevel){
		AdsScript.RemoveTopRightBanner ();
		AdsScript.RemoveTopRightNativeAd ();
		AdsScript.RemoveBottomRightNativeAd ();
		// Advances the saved level, and isLevelSelection makes MainMenu.Start open on the level
		// list.
		PlayerPrefs.SetInt("level",PlayerPrefs.GetInt ("level") + 1);
        DamageManager.deadCount = 0; 
		AudioListener.volume = 1;
        MainMenu.isLevelSelection = true;
		SceneManager.LoadScene(loadLevel);
	}
	public void LoadScene(int loadLevel){
		// Makes MainMenu.Start open the main panel.
		MainMenu.isMainMenu = true;
		 AdsScript.RemoveTopRightBanner ();
		 AdsScript.RemoveBottomRightNativeAd ();
		 AdsScript.RemoveTopRightNativeAd ();
        DamageManager.deadCount = 0;
		isSplashShow = true;
		SceneManager.LoadScene(loadLevel);
	}
	public void Sound(bool mutedSound){
		// false turns audio on and shows the on icon; true mutes and shows the off icon.
		if (mutedSound == false) {
			AudioListener.volume = 1;
			mutedSound = true;
			soundOFF.SetActive (false);
			soundON.SetActive (true);
			} else {
				AudioListener.volume = 0;
				mutedSound = false;
				soundOFF.SetActive (true);
				soundON.SetActive (false);
				}
		}
	public void SettingPanel(bool state){
		if (state == true) {
			settingPanel.SetActive (true);
		} else {
			settingPanel.SetActive (state);
		}
	}
    void WinDialogAdss()
    {
        AdsScript.ShowAdOnLevelCompleteOrPause ();
        AdsScript.ShowTopRightNativeAd();
        AdsScript.ShowBottomRightNativeAd();
        AdsScript.RemoveTopRightBanner();

    }

    void LoseDialogAdss()
    {
        AdsScript.ShowAdOnLevelFail ();
        AdsScript.ShowTopRightNativeAd();
        AdsScript.ShowBottomRightNativeAd();
        AdsScript.RemoveTopRightBanner();
    }

    void PauseDialogAdss()
    {
        AdsScript.ShowAdOnLevelCompleteOrPause ();
        AdsScript.ShowTopRightNativeAd();
        AdsScript.ShowBottomRightNativeAd();
        AdsScript.RemoveTopRightBanner();
    }
}
