/*
 * Eases this object's local x toward a side offset chosen from horizontal input. Game end, capture
 * and climate changes above stage 0 turn it off, and capture end and climate end turn it back on.
 */
using UnityEngine;


public class PlayerAnim : MonoBehaviour 
{

	float smoothVel = 0;
	/// <summary>
	/// Keeps the last nonzero horizontal input so the offset stays on that side at rest.
	/// </summary>
	float side = 1;
	
	public float xDist = -1.2f;
	public float xDistMoving = -1.4f;
	
	public float movingSpeed = 1f;
	
	void Awake()
	{
		Gameplay.gameWonEvent +=new Gameplay.GameWon(Disable);
		Gameplay.gameLoseEvent += new Gameplay.GameLose(Disable);
		
		Gameplay.climateChangeEvent += new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent += new Gameplay.ClimateEndAnimation(Enable);
		
		Gameplay.captureGotEvent += new Gameplay.CaptureGot(Disable);
		Gameplay.captureEndEvent += new Gameplay.CaptureEnd(Enable);
	}
	
	void OnDestroy()
	{
		Gameplay.gameWonEvent -=new Gameplay.GameWon(Disable);
		Gameplay.gameLoseEvent -= new Gameplay.GameLose(Disable);
		
		Gameplay.climateChangeEvent -= new Gameplay.ClimateChange(DisableClimate);
		Gameplay.climateEndAnimationEvent -= new Gameplay.ClimateEndAnimation(Enable);
		
		Gameplay.captureGotEvent -= new Gameplay.CaptureGot(Disable);
		Gameplay.captureEndEvent -= new Gameplay.CaptureEnd(Enable);
	}
	
	void Update() 
	{
		float horizontalAxis = Input.GetAxis("Horizontal");

		Vector3 p = transform.localPosition;
		
		if(horizontalAxis != 0)
		{
			side = horizontalAxis;
		}
		
		// E.g. input -0.5 sets side to -0.5, so dist is -1.4 * -1 = 1.4; after release it becomes
		// -1.2 * -1 = 1.2.
		float dist = (horizontalAxis != 0 ? xDistMoving : xDist) * (side > 0 ? 1 : -1);

		// With offsets this small the angle wrap never applies; returning to rest uses a 15%
		// longer smooth time.
		p.x = Mathf.SmoothDampAngle(p.x, dist, ref smoothVel, horizontalAxis != 0 ? movingSpeed : movingSpeed* 1.15f );
		
		transform.localPosition = p;
	}
	
	void Disable()
	{
		enabled = false;
	}
	
	void Enable()
	{
		enabled = true;
	}
	
	void DisableClimate(int climateStage)
	{
		
		if(climateStage > 0)
		{
			enabled = false;
		}
	}
}
