/*
 * Scores boss hits from bossDamage events, shows the running score in textC each frame and the
 * final score in text at win or loss. Taking damage breaks the hit streak and the combo window.
 */
using UnityEngine;


public class ScoreManager : MonoBehaviour 
{	
	public static float score = 0;
	
	public TextMesh text, textC;
	
	int sequence = 0;
	
	public float comboTime = 1;
	public float comboCount = -1;
	void Awake() 
	{
		score = 0;
		Gameplay.takeDamageEvent += new Gameplay.TakeDamage(playerDamage);
		Gameplay.bossDamageEvent += new Gameplay.BossDamage(bossDamage);
		Gameplay.gameWonEvent += new Gameplay.GameWon(setText);
		Gameplay.gameLoseEvent += new Gameplay.GameLose(setText);
	}
	
	void OnDestroy()
	{
		Gameplay.takeDamageEvent -= new Gameplay.TakeDamage(playerDamage);
		Gameplay.bossDamageEvent -= new Gameplay.BossDamage(bossDamage);
		Gameplay.gameWonEvent -= new Gameplay.GameWon(setText);
		Gameplay.gameLoseEvent -= new Gameplay.GameLose(setText);
	}
	
	void Update() 
	{
		// Five boss hits in a row without taking damage give 50 bonus points.
		if(sequence > 4)
		{
			score += 50;
			sequence = 0;
		}
		
		if(comboCount > 0)
		{
			comboCount-=Time.deltaTime;
		}
		textC.text = score+"";
	}
	
	void bossDamage( Boss.DamageType type, ushort gravity)
	{
		switch( type )
		{
		case Boss.DamageType.projectile01:
			score += 10;
			sequence++;
			// Opens a combo window of comboTime seconds; a charge01 inside it adds 30, e.g. 10 +
			// 20 + 30 = 60.
			comboCount = comboTime;
			break;
			
		case Boss.DamageType.charge01:
			score += 20;
			sequence++;
			if(comboCount > 0)
			{
				score += 30;
				comboCount = 0;
			}
			break;
		}
	}
	
	void playerDamage(Damage.Type type)
	{
		sequence = 0;
		comboCount = -1;
	}
	
	void setText()
	{
		text.text = score+"";
	}
}
