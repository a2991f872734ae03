/*
 * Drives the menu scene: its panels for main menu, gun, environment and level choice are switched
 * by button methods, and progress is kept in PlayerPrefs. Start opens whichever panel
 * GameController's static flags ask for, then hides the lock buttons of levels and guns whose
 * unlock keys read "true". A play goes through SetEnviroment and then SetLevel, which saves
 * "level" and starts Loadding to load GameScene. GameController reads those keys back and writes
 * new unlocks and flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {







    public GameObject[] enviromentlevel;
	public GameObject[] levelsButtons,levelsScrolls,lockButtons;// levels locks variable
	public GameObject[] gunSpex;
	public GameObject[] gunslockButtons;

	public GameObject enviromenSelectionPanel,settingPanel;//panels
	public GameObject soundON;
	public GameObject soundOFF;
	public GameObject quitPanel;
	public GameObject musicOn;
	public GameObject musicOFF;
    public GameObject loadingPanel;
    public GameObject gunSelectonalPanel;
    public GameObject mainPanel;
    public GameObject levelSelectionPanel;
	public GameObject quitButton;



    public static bool isLevelSelection;
    public static bool isMainMenu;
	public static bool enviromentTrue;



    public Text[] gunsBuyText;
    public Text[] totalScoreText;
    string levelStr;
    int totalScore;
	/// <summary>
	/// Gun prices indexed by gun id; BuyGun and Start read entries 0 to 2.
	/// </summary>
	int[] lockGunsPrice = new int[]{500,200,200};//gunsPrize
	void Start()
    {
		Time.timeScale = 1;
		AudioListener.volume = 1;

        // isLevelSelection comes from GameController.NextLevel and isMainMenu from
        // GameController.LoadScene; the saved "elevels" picks which level scroll to show or hide.
        if (isLevelSelection)
        {
            levelSelectionPanel.SetActive(true);
            mainPanel.SetActive(false);
            levelsScrolls[PlayerPrefs.GetInt("elevels")].SetActive(true);
        }
        if (isMainMenu)
        {
      
             levelSelectionPanel.SetActive(false);
             mainPanel.SetActive(true);
          levelsScrolls[PlayerPrefs.GetInt("elevels")].SetActive(false);
        }
        AdsScript.ShowTopRightNativeAd();
        AdsScript.ShowBottomRightNativeAd();


        //unlocking level
        quitPanel.SetActive (false);
		// Starts at 1, so button 0 is never hidden here; the keys are written by
		// GameController.WinDialog.
		for (int i = 1; i < lockButtons.Length; i++) {
         	    levelStr = PlayerPrefs.GetString(i + "unlocked");
             	print(levelStr + " levelStr " + i);

             	if (levelStr.Equals("true"))
             	{
                lockButtons[i].SetActive(false);
              	  }
			  }
		
		//unlocking gun

		for (int j = 0; j < gunslockButtons.Length; j++) {
			// Gun unlock keys are the bare index, "0" to "2", written by BuyGun.
			if (PlayerPrefs.GetString (""+j).Equals ("true")) {
				gunslockButtons [j].SetActive (false);
			}
		}
		gunsBuyText [0].text =""+ lockGunsPrice [0];
		gunsBuyText [1].text =""+ lockGunsPrice [1];
		gunsBuyText [2].text =""+ lockGunsPrice [2];
		gunSelectonalPanel.SetActive (false);
		// Overrides the earlier branches: the main panel shows exactly when isLevelSelection is
		// false.
		mainPanel.SetActive (!isLevelSelection);
		// Cleared here and set again by SetLevel, so GameController.Start shows its environment
		// only after a level was picked.
		enviromentTrue = false;
    }

    void Update()
    {


        // Refreshed every frame, so a purchase in BuyGun shows at once.
        totalScoreText[0].text ="" + PlayerPrefs.GetInt("totalscore");
    }
	public void SetEnviroment(int elevels){
		// Saved for Start, SetLevel and LevelSelectionToEnviroment, which use it to pick the level
		// scroll.
		PlayerPrefs.SetInt ("elevels", elevels);
		enviromenSelectionPanel.SetActive (false);
		levelSelectionPanel.SetActive (true);
		levelsButtons [elevels].SetActive (true);
		levelsScrolls [elevels].SetActive (true);
	}
	public void SetLevel(int gameLevel){
        AdsScript.RemoveTopRightNativeAd();
        AdsScript.RemoveBottomRightNativeAd();
        DamageManager.deadCount = 0;
		enviromentTrue = true;
		levelsScrolls [PlayerPrefs.GetInt ("elevels")].SetActive (false);
		// GameController.Awake reads this key to choose the level object and the player's start.
		PlayerPrefs.SetInt ("level", gameLevel);
        StartCoroutine("Loadding");
        
	}

	public void MainToGunSelection(){
		AdsScript.RemoveBottomRightNativeAd ();
		gunSelectonalPanel.SetActive (true);
		mainPanel.SetActive (false);
		quitButton.SetActive (false);
	}
	public void RateUs(){
		
		Application.OpenURL("market://details?id=com.example.game");
	}
	public void EnviromentToGunSelection(){
		AdsScript.ShowStartApp ();
		AdsScript.RemoveBottomRightNativeAd();
		enviromenSelectionPanel.SetActive (false);
		gunSelectonalPanel.SetActive (true);
	}
	public void GunSelectionToMenu(){
		AdsScript.ShowStartApp ();
		gunSelectonalPanel.SetActive (false);
		mainPanel.SetActive (true);
		quitButton.SetActive (true);
		AdsScript.ShowBottomRightNativeAd();
	}
	public void LevelSelectionToEnviroment(){
		AdsScript.ShowStartApp ();
		enviromenSelectionPanel.SetActive (true);
		levelSelectionPanel.SetActive (false);
		levelsScrolls [PlayerPrefs.GetInt ("elevels")].SetActive (false);
	}
	public void SettingPanel(bool state){
		if (state == true) {
			settingPanel.SetActive (true);
		} else {
			settingPanel.SetActive (state);
		}
	}
	public void Sound(bool mutedSound){
		if (mutedSound == false) {
			AudioListener.volume = 1;
			mutedSound = true;
		} else {
			AudioListener.volume = 0;
			mutedSound = false;
		}
	}
	public void Quit(){
		Application.Quit ();
	}
	public void QuitPanel(){
		quitPanel.SetActive (true);
	}
	public void NoQuit(){
		quitPanel.SetActive (false);
	}
	public void LockLevel(int levelLock){
		// Punch-scales the lock button as feedback when a locked level is tapped.
		iTween.PunchScale(lockButtons[levelLock], iTween.Hash("x", "4", "y", "4" , "z", "4"));
		}
	public void GunSelection(int index){
		// Shows only the spec panel for index 0, 1 or 2; any other index changes nothing.
		if (index == 0) {
			gunSpex [0].SetActive (true);
			gunSpex [1].SetActive (false);
			gunSpex [2].SetActive (false);
		} 
		if (index == 1) {
			gunSpex [0].SetActive (false);
			gunSpex [1].SetActive (true);
			gunSpex [2].SetActive (false);
		}
		if (index == 2) {
			gunSpex [0].SetActive (false);
			gunSpex [1].SetActive (false);
			gunSpex [2].SetActive (true);
		}
	}
	public void BuyGun(int gunId){
		totalScore = PlayerPrefs.GetInt ("totalscore");
		// Buys only when the score covers the price: with 600 points, gun 0 at 500 leaves 100;
		// with 150 nothing changes.
		if (totalScore >= lockGunsPrice [gunId]) {
			totalScore = totalScore - lockGunsPrice [gunId];
			PlayerPrefs.SetInt ("totalscore", totalScore);
			GameObject buytxt = gunslockButtons [gunId].transform.Find ("Buy").gameObject;
			buytxt.SetActive (false);
			PlayerPrefs.SetString ("" + gunId, "true");
			if (PlayerPrefs.GetInt ("GunSelect") == 1) {
				buytxt.SetActive (false);
			}
		}
	}
	public void GunSelectionPlay(int playGunId){
		// Stores the chosen gun id, then moves on to environment choice.
		PlayerPrefs.SetInt ("GunSelect", playGunId);
		gunSelectonalPanel.SetActive (false);
		enviromenSelectionPanel.SetActive (true);
		AdsScript.ShowBottomRightNativeAd();
	}

     IEnumerator Loadding()
    {
        loadingPanel.SetActive(true);
        AdsScript.ShowCenterNativeAd();
        // WaitForSeconds uses scaled time; Start has set timeScale to 1, so the three-second wait
        // runs even after a frozen game.
        yield return new WaitForSeconds(1);
        AdsScript.ShowAdmob();
        yield return new WaitForSeconds(2);
        Debug.Log("loading main scene");
        AdsScript.RemoveCenterNativeAd();
        SceneManager.LoadScene("GameScene");
    }

}
