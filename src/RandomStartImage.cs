/*
 * Loads a localized texture from Resources onto this renderer in Awake, using overrideLanguage
 * when it is set and the system language otherwise, and can also resize the object to the
 * texture's pixel size.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomStartImage : MonoBehaviour 
{
	public string esp = string.Empty;
	public string eng = string.Empty;
	public string por = string.Empty;

	public bool rescale = false;
	public Vector2 scale = Vector2.one;

	public static string overrideLanguage = string.Empty;

	static Dictionary<string, int> au;

	private void Awake ()
	{
		string img = string.Empty;
		string lang = string.Empty;

		if (overrideLanguage == string.Empty) {
			switch (Application.systemLanguage) {
			case SystemLanguage.Spanish:
				lang = "es";
				break;
			// Any system language other than Spanish or Portuguese falls back to English.
			default:
			case SystemLanguage.English:
				lang = "en";
				break;
			case SystemLanguage.Portuguese:
				lang = "pt";
				break;
			}
		}
		else {
			lang = overrideLanguage;
		}

		switch (lang) {
		case "es":
			img = esp;
			break;
		default:
			img = eng;
			break;
		case "pt":
			img = por;
			break;
		}

		renderer.material.mainTexture = Resources.Load (img, typeof(Texture)) as Texture;

		if (rescale == false)
			return;

		Vector3 nScale = transform.localScale;

		// Each pixel becomes 0.01 units times scale, so a 512-pixel-wide texture with scale.x of 1
		// gives x 5.12.
		nScale.x = renderer.material.mainTexture.width * 0.01f * scale.x;
		nScale.y = renderer.material.mainTexture.height * 0.01f * scale.y;

		transform.localScale = nScale;
	}
}
