/*
 * Handles a player shot's first collision; with no splat prefab, or when the root hit is not
 * WayBig, the collision is ignored. A hit leaves a splat that follows the hit part, shrinks and is
 * destroyed, reports damage by zone, then removes the projectile.
 */
using UnityEngine;

public class PlayerProjectile : MonoBehaviour 
{	
	public GameObject splat;
	public float damage;
	[HideInInspector] public Transform hitHightFather;
	[HideInInspector] public Transform hitLowFather;
 	[HideInInspector] public Transform[] ignoreHit;

	void OnCollisionEnter(Collision collision) 
	{
		if(splat == null)
			return;
		if(!collision.transform.root.gameObject.name.Equals("WayBig"))
			return;
		ContactPoint v = collision.contacts[0];
		GameObject splater = Instantiate(splat, v.point, Quaternion.FromToRotation(Vector3.up, v.normal)) as GameObject;
		splater.transform.parent = collision.transform;
		
		iTween.PunchScale(splater, iTween.Hash("amount", Vector3.one * 0.05f, "time", 2f));
		iTween.ScaleTo(splater, iTween.Hash("scale", Vector3.zero, "time", 2f, "delay", 2.1f , "easetype", iTween.EaseType.linear));
		
		// Overrides the spawn rotation, turning the splat's right axis to the contact normal.
		splater.transform.rotation = Quaternion.FromToRotation(Vector3.right, collision.contacts[0].normal);
		
		bool ignore = false;
		foreach(Transform t in ignoreHit)
		{
			if(collision.transform.IsChildOf(t))
			{
				ignore = true;
				break;
			}
		}
		
		if(!ignore)
		{
			// IsChildOf also matches the parent itself; zone 0 is the high group, 1 the low group,
			// and a hit in neither deals no damage.
			if(collision.transform.IsChildOf(hitHightFather)) 
			{
				Gameplay.projectileDamage(damage, 0);
			}
			else if(collision.transform.IsChildOf(hitLowFather)) 
			{
				Gameplay.projectileDamage(damage, 1);
			}
		}
		// Timed to the end of the shrink, which starts at 2.1 s and lasts 2 s.
		Destroy(splater, 4.1f);
		
		collider.enabled = false;
		iTween.Stop(gameObject);
		Destroy(gameObject);
		Destroy(this);
	}
}
