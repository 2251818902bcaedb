using UnityEngine;

/// <summary>
/// Mostra e esconde a logo com fade
/// </summary>
public class BenLogo : MonoBehaviour 
{
	static BenLogo instance = null; //popula no awake

	void Awake (){
		// Last one awakened wins; activate and deactivate do nothing until one exists.
		instance = this;

		DontDestroyOnLoad (this);
	}

	public static void activate (){
		if (instance == null){
			return;
		}

		// Fades alpha only, using iTween's default time.
		iTween.ColorTo(instance.gameObject, iTween.Hash("a", 1));
	}
	
	public static void deactivate(){
		if (instance == null){
			return;
		}

		iTween.ColorTo(instance.gameObject, iTween.Hash("a", 0));
	}
}
