using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText : MonoBehaviour 
{
	public Text TextArea;
	public string[] MissionStateMent;

	int stringIndex = 0;
	int characterIndex = 0;
	

	void Start()
	{
		StartCoroutine("WaitForNextLetter");
	}

	/// <summary>
	/// Adds one character every 0.1 seconds. characterIndex may equal Length, so the last step shows
	/// the whole string.
	/// </summary>
	IEnumerator WaitForNextLetter()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			if(characterIndex > MissionStateMent[stringIndex].Length)
			{
				StartCoroutine("ClearingScreen");
				yield break;
			}
			else
			{
				TextArea.text = MissionStateMent[stringIndex].Substring(0,characterIndex);
					characterIndex++;
				}
		}
	}

	IEnumerator ClearingScreen ()
	{
		yield return new WaitForSeconds(5);
		gameObject.SetActive(false);
	}
	
	
	
	void Update()
	{
		
	}
}
