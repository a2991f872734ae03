/*
 * Waits waitToLoadScene seconds in a coroutine started from Start, then loads the scene named
 * loadToScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;    


public class SplashLoading : MonoBehaviour {

	public float loadingTime;//how long you want to show ads
	public float waitToLoadScene;
	public string loadToScene;
	
	void Start () {
		StartCoroutine(WaitForLoadScene());
	}
	void Update () {
		
	}
	IEnumerator WaitForLoadScene(){
		// Scaled time: a timeScale of 0 would hold the wait.
		yield return new WaitForSeconds(waitToLoadScene);
		SceneManager.LoadScene(loadToScene);
	}
}
