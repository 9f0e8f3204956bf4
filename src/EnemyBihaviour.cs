/*
 * Drives enemy movement and attacks. Touching a head or subordinate starts repeated damage on it
 * with this enemy's Attack and AttackRate, and leaving the touch stops it. A larger trigger area
 * makes the enemy chase a head or subordinate that enters it.
 */
using UnityEngine;

public class EnemyBihaviour : MonoBehaviour {

	public BaseBihaviour OwnProperty;
	Rigidbody2D rigidbody;
	GameObject FollowTarget;

	void Start () {
		Setup ();
	}

	void Setup () {
		OwnProperty = gameObject.GetComponent<BaseBihaviour> ();
		rigidbody = gameObject.GetComponent<Rigidbody2D> ();
		OwnProperty.ExpPoint = 600; 
		// These values overwrite those from BaseParameter and give every such enemy 600 experience
		// and speed 1.8.
		OwnProperty.Speed = 1.8f;
	}


	// 当たり判定
	void OnCollisionEnter2D (Collision2D coll) {
		if(coll.gameObject.tag == "Head" || coll.gameObject.tag == "Subordinate"){
			OwnProperty.CollisionGameObject = coll.gameObject;
			coll.gameObject.GetComponent<BaseBihaviour>().StartUnderFire(OwnProperty.Attack , OwnProperty.AttackRate);
		}
	}

	void OnCollisionExit2D (Collision2D coll) {
		if(coll.gameObject.tag == "Head" || coll.gameObject.tag == "Subordinate"){
			OwnProperty.CollisionGameObject = null;
			coll.gameObject.GetComponent<BaseBihaviour>().StopUnderFire();
		}
	}

	// 索敵
	void OnTriggerEnter2D (Collider2D obj) {
		if(obj.gameObject.tag == "Head" || obj.gameObject.tag == "Subordinate"){
			FollowTarget = obj.gameObject;
			// Repeats until the target followed leaves.
			CancelInvoke("FollowObj");
			InvokeRepeating("FollowObj", 0 , 0.3f);
		}
	}

	void OnTriggerExit2D (Collider2D obj) {
		// Only the current target leaving stops the chase. Other objects leaving are ignored.
		if(obj.gameObject == FollowTarget){
			CancelInvoke("FollowObj");
		}
	}

	// 追従
	void FollowObj () {
		try{
			// The force grows with distance and is applied only beyond 16 units. Example: Speed
			// 1.8 at distance 20 gives a push of 1.8 × 0.3 × 20 = 10.8 toward the target. A
			// destroyed target's exception is swallowed.
			if(Vector3.Distance(FollowTarget.gameObject.transform.position , transform.position) > 16){
				rigidbody.AddForce(OwnProperty.Speed*0.3f*(FollowTarget.gameObject.transform.position-transform.position));}}
		catch (System.Exception) {
		}
	}
}
