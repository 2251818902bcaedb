/*
 * Survives scene loads, asks the page for a language at start, and stores what setSessionId
 * receives.
 */
using UnityEngine;

public class SetLanguage : MonoBehaviour {

	void Awake()
	{	
		DontDestroyOnLoad(this);
	}

	void Start () {
		Application.ExternalCall("setLanguage");	
	}
	
	void setSessionId( string languageString )
	{
		RandomStartImage.overrideLanguage = languageString;
	}
}
