/*
 * Shows levelName's streaming progress as a whole percent and, after minTimeToLoad seconds once
 * the level is streamable, waits two seconds and loads it asynchronously.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour{
	
	private TextMesh text;
	
	public string levelName = string.Empty;
	public float minTimeToLoad = 5;
	
	private void Start(){
		text = GetComponent<TextMesh>();
	}
	
	private void Update(){ 
		if( minTimeToLoad > 0 )
			minTimeToLoad -= Time.deltaTime;
		else
			if( Application.CanStreamedLevelBeLoaded( levelName ) ){
				StartCoroutine( load() );
				// Stops Update so the load starts only once.
				enabled = false;
			}
		text.text = ( (int)( Application.GetStreamProgressForLevel( levelName ) * 100 ) ).ToString();
	}
	
	private IEnumerator load(){
		yield return new WaitForSeconds( 2 );
		yield return Application.LoadLevelAsync( levelName );
	}
}
