/*
 * Runs the opening minigame. Start plays a scripted intro of camera paths, tree shakes and Ben's
 * run, then opens a pushing phase while Way walks toward Ben. count rises with Z presses and
 * drains each FixedUpdate, and Update smooths it into animTime, which drives both the push pose
 * and the tree rotation. Reaching 0.95 plays the ending and loads the Transform level once it has
 * streamed; if 17 seconds pass first, the fail screen is shown.
 */
using UnityEngine;
using System.Collections;

public class OpeningMiniGame : MonoBehaviour 
{
	public float downSpeed = 1f;
	public float upSpeed = 1f;

	private bool canPlay = false;
	private bool canLoad = false;

	public GameObject ben;
	public Transform benRoot;
	public Transform benHead;

	public GameObject way;
	public Transform wayHead;

	private float count = 0;
	private float animTime = 0;
	private float aRef;

	public GameObject tree;
	private Quaternion oRotTree;

	public CameraTarget target;
	public GameObject follow;

	public AudioClip music;

	public GameObject pressButton;

	//buttonAnimation
	public Renderer zButoon;
	public Texture pressZOn;
	public Texture pressZOff;

	//Sounds
	public AudioSource treeFalling;
	public AudioSource treeOver;
	public AudioSource treeEnd;
	public AudioClip hufBen;
	private bool hufPlayed = false;
	public AudioClip tranfromBen;

	public ParticleEmitter actoveOminitrixEffect;

	public MiniGameFailScreen fail;
	public AudioSource wayBigSteps;

	void Awake ()
	{
		actoveOminitrixEffect.emit = false;
	}

	IEnumerator Start ()
	{
		GameSong.PlaySound (GameSong.AddClip (music));

		pressButton.SetActiveRecursively (false);

		//aumenta a speed do passso de way
		way.animation ["Walk"].speed = 0.52f;

		#region Tremidas
		//Tremidas no inicio do jogo
		iTween.ShakePosition (target.transform.parent.gameObject, iTween.Hash ("amount", Vector3.one * 0.3f, "time", 1f, "delay", 0.4f, "looptype", iTween.LoopType.loop));
		
		//tremida de sons ao derrubar a arvore
		iTween.ShakeRotation (tree, iTween.Hash ("amount", Vector3.one * 0.25f, "time", 2, "delay", 2.5f));
		iTween.ShakeRotation (tree, iTween.Hash ("amount", Vector3.one * 0.5f, "time", 3, "delay", 4.5f));
		iTween.ShakeRotation (tree, iTween.Hash ("amount", Vector3.one * 1.5f, "time", 0.5f, "delay", 6.5f));
		
		iTween.RotateTo (tree, iTween.Hash ("rotation", new Vector3(357.5967f, 70.4744f, 273.8353f ) , "easetype", iTween.EaseType.easeInQuad, "time", 2, "delay", 7.2f));
		#endregion
		
		#region catch de camera
		//começa a animacao do parkour		
		//folow sao os pontos
		
		
		follow.transform.position = iTweenPath.GetPath ("E01F") [0];
		Camera.main.transform.position = follow.transform.position;

		iTween.MoveTo (follow, iTween.Hash ("path", iTweenPath.GetPath ("E01F"), "time", 10f, "easetype", iTween.EaseType.easeInQuad));
		#endregion
		
		//começa a animacao de correr e derrubar tronco
		ben.animation.CrossFade ("runWoodFall");

		// Clip length divided by speed gives real time, so this waits until six seconds before the
		// run clip ends.
		yield return new WaitForSeconds (ben.animation ["runWoodFall"].length / ben.animation ["runWoodFall"].speed - 6f);

		treeFalling.Play ();
		
		yield return new WaitForSeconds (5f);
		
		//som do derrube
		treeOver.Play ();

		target.target = benRoot; //camera passa a olhar para root de ben

		yield return new WaitForSeconds (1f);

		#region camerasChange
		follow.transform.position = iTweenPath.GetPath ("E04F") [0];
		Camera.main.transform.position = follow.transform.position;

		iTween.MoveTo (follow, iTween.Hash ("path", iTweenPath.GetPath ("E04F"), "time", 5f, "easetype", iTween.EaseType.easeInOutQuad));

		target.target = null;
		target.transform.position = iTweenPath.GetPath ("E01T") [0];
		iTween.MoveTo (target.gameObject, iTween.Hash ("path", iTweenPath.GetPath ("E01T"), "time", 7f, "easetype", iTween.EaseType.easeInOutQuad));
		#endregion 

		yield return new WaitForSeconds (5f);

		// Stores the rotation that the RotateTo above ends on; it is the start point of the tree
		// Slerp in Update.
		oRotTree = new Quaternion (0, 0, 0, 0);
		oRotTree.eulerAngles = new Vector3 (357.5967f, 70.4744f, 273.8353f);

		yield return new WaitForSeconds (1f);

		ben.animation.CrossFade ("pushStart");

		yield return new WaitForSeconds (1f);

		// Way walks to Ben's x and z over 20 seconds at constant speed, keeping its own height.
		iTween.MoveTo (way, iTween.Hash ("position", new Vector3(ben.transform.position.x, way.transform.position.y, ben.transform.position.z), "time", 20f, "easetype", iTween.EaseType.linear));
		
		canPlay = true;
		
		StartCoroutine (animateButton ());
		StartCoroutine (failShow ());

		ben.animation.CrossFade ("push");
		// Speed zero freezes the clip so that Update can set its time directly from animTime.
		ben.animation ["push"].speed = 0f; // pausa animacao
		ben.animation ["push"].time = 0f;
	}

	void Update ()
	{
		if (canPlay) {
			// suaviza o movimento da animacao e do tronco
			animTime = Mathf.SmoothDamp (animTime, count, ref aRef, 0.05f);
			
			// animTime from 0 to 1 maps onto the clip, so 0.5 on a 2-second clip gives 1 second.
			ben.animation ["push"].time = Mathf.Lerp (0f, ben.animation ["push"].length, animTime);
			ben.animation ["push"].time = Mathf.Clamp (ben.animation ["push"].time, 0f, ben.animation ["push"].length);
			
			Quaternion nRot = new Quaternion(0,0,0,0);
			
		nRot.eulerAngles = new Vector3(357.5967f, 70.47439f, 275.4147f);			
		
		tree.transform.rotation = Quaternion.Slerp(oRotTree, nRot, animTime);

			// On success, stops the prompt, Way's tween, the camera shake and every coroutine,
			// including failShow, before PlayEnd.
			if (animTime > 0.95f) {
				canPlay = false;

				iTween.Stop (pressButton);
				iTween.Stop (way);
				way.animation.CrossFade ("Idle");
				wayBigSteps.loop = false;

				iTween.Stop (target.transform.parent.gameObject);

				StopAllCoroutines ();

				pressButton.SetActiveRecursively (false);

				StartCoroutine (PlayEnd ());
			}

			// The effort sound plays once each time animTime passes 0.5 and is re-armed only after
			// animTime falls below 0.1.
			if (!hufPlayed && animTime > 0.5f) {
				treeOver.Stop ();
				treeOver.clip = hufBen;
				treeOver.volume = 0.75f;
				treeOver.Play ();
				hufPlayed = true;
			}

			if (animTime < 0.1f) {
				hufPlayed = false;
			}
		}

		// Loading waits both for PlayEnd to finish and for Transform to be streamed; clearing
		// canLoad means LoadLevel is called only once.
		if (canLoad && Application.CanStreamedLevelBeLoaded ("Transform")) {
			Application.LoadLevel ("Transform");

			canLoad = false;
		}
	}

	void FixedUpdate ()
	{
		if (canPlay) {			
			// count drains by downSpeed every physics step and is clamped to 0..1, so presses must
			// outpace the drain; with both speeds at 1, a press is undone by the next step.
			count -= downSpeed;
			count = Mathf.Clamp (count, 0f, 1f);
		}
	}

	void OnGUI ()
	{
		Event e = Event.current;
		// Each Z key-down while playing adds upSpeed, repeats included.
		if (canPlay && e.type == EventType.KeyDown) {
			if (e.keyCode == KeyCode.Z) {
				count += upSpeed;
			}
		}
	}

	IEnumerator PlayEnd (){
		iTween.MoveTo (tree, iTween.Hash ("position", new Vector3(-143.2764f, -0.2645087f, 24.97757f), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "delay", 2.2f));
		treeEnd.Play ();
		
		ben.animation.CrossFade ("pushFinal");
		
		yield return new WaitForSeconds (ben.animation ["pushFinal"].length / ben.animation ["pushFinal"].speed);
		
		#region CameraTransform
		// The camera target slows and turns to Ben's head while follow moves along E03F.
		target.maxSpeed = 0.2f;
		target.target = benHead;
		
		iTween.MoveTo (follow, iTween.Hash ("path", iTweenPath.GetPath ("E03F"), "time", 2f, "easetype", iTween.EaseType.easeInOutQuad));
		#endregion
		
		ben.animation.CrossFade ("up");
		
		yield return new WaitForSeconds (ben.animation ["up"].length / ben.animation ["up"].speed);
		
		ben.animation.CrossFade ("ominitrix");

		// The effect and the sound start 1.1 seconds into the clip, and the later wait subtracts
		// those 1.1 seconds so canLoad is set when the clip ends.
		yield return new WaitForSeconds (1.1f);
		//efeito do ominitrix abre e itself aumenta
		actoveOminitrixEffect.emit = true;

		treeOver.Stop ();
		treeOver.clip = tranfromBen;
		treeOver.volume = 1f;
		treeOver.Play ();
		
		yield return new WaitForSeconds (ben.animation ["ominitrix"].length / ben.animation ["ominitrix"].speed - 1.1f);
		
		canLoad = true;
	}

	IEnumerator animateButton ()
	{
		Vector3 oZScale = zButoon.transform.localScale;
		
		pressButton.SetActiveRecursively (true);

		WaitForSeconds wait = new WaitForSeconds (0.1f);

		// Every 0.1 seconds, alternates the Z prompt between the on texture at full scale and the
		// off texture at 85% scale, for as long as canPlay holds.
		while (canPlay) {
			zButoon.material.mainTexture = pressZOn;
			zButoon.transform.localScale = oZScale;

			yield return wait;
			
			zButoon.material.mainTexture = pressZOff;
			zButoon.transform.localScale = oZScale * 0.85f;

			yield return wait;
		}

		pressButton.SetActiveRecursively (false);
	}

	IEnumerator failShow ()
	{
		// Counts from the start of the pushing phase and is reached only if success has not
		// already stopped this coroutine.
		yield return new WaitForSeconds (17f);

		StopAllCoroutines ();
		canPlay = false;
		pressButton.SetActiveRecursively (false);

		fail.Show ();
	}
}
