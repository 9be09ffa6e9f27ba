/*
 * Bounces this body between colliders. Hitting Wall_Right reverses the rotation tween and pushes
 * it left. Hitting CatFoot or Wall_Left restarts that object's sprite animation, if it has one,
 * and pushes it right.
 */
using UnityEngine;

public class InitSceneBall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.name == "Wall_Right")
		{
			GetComponent<TweenRotation>().from = new Vector3(0f,0f,0f);
			GetComponent<TweenRotation>().to = new Vector3(0f,0f,360f);
			// The force adds to the current velocity rather than replacing it.
			GetComponent<Rigidbody2D>().AddForce(new Vector2(-50f,0.0f));
		}
		
		if (coll.gameObject.name == "CatFoot" || coll.gameObject.name == "Wall_Left")
		{
			if (coll.gameObject.GetComponent<UISpriteAnimation>() != null)
			{
				coll.gameObject.GetComponent<UISpriteAnimation>().ResetToBeginning();
				coll.gameObject.GetComponent<UISpriteAnimation>().Play();
				
			}
			GetComponent<TweenRotation>().from = new Vector3(0f,0f,360f);
			GetComponent<TweenRotation>().to = new Vector3(0f,0f,0f);
			GetComponent<Rigidbody2D>().AddForce(new Vector2(50f,0.0f));
		}

		
		
	}
}
