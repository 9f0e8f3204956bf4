/*
 * Follower behaviour for a subordinate. Trigger events pick a follow target, and FollowObj pushes
 * toward it every 0.1 s. Collisions start or stop damage on enemies and call Rut on other
 * BaseBihaviour objects in Home once the 3-second birth delay has passed. Entering or leaving the
 * trigger of a Head or Subordinate starts or stops that object's recuperation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubordinateBihaviour : MonoBehaviour {
	private Transform CurrentHead;
	private Rigidbody2D rigidbody;
	private BaseBihaviour Param ;
	private GameObject FollowTarget;
	private bool birthFlg = true ;

	void Start(){
		// For the first 3 seconds birthFlg stays true, so collisions in Home do not call Rut yet.
		Invoke ("birthFlagChanger" , 3f);
		rigidbody = GetComponent<Rigidbody2D> ();
		// With itself as the target, FollowObj measures zero distance and applies no force.
		FollowTarget = gameObject;
		Param = gameObject.GetComponent<BaseBihaviour> ();

		Param.name = "Sub";
		Param.HitPoint = 30;
		Param.Speed = 1.4f;
		Param.UpSpeed = 0.05f;
	}
	void birthFlagChanger(){
		birthFlg = false;
	}

	private static Dictionary<string , int> damageByEnemy;
	private static Dictionary<string , int> damageByHead;
	
	private void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Enemy") {
			Param.CollisionGameObject = coll.gameObject;
			coll.gameObject.GetComponent<BaseBihaviour>().StartUnderFire (Param.Attack , Param.AttackRate);
		} else if(Application.loadedLevelName == "Home" && birthFlg ==false && coll.gameObject.GetComponent<BaseBihaviour>() != null){
			coll.gameObject.GetComponent<BaseBihaviour>().Rut();
		}
	}
	private void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.tag == "Enemy") {
			Param.CollisionGameObject = null;
			coll.gameObject.GetComponent<BaseBihaviour>().StopUnderFire();
		}
	}
	private void OnTriggerStay2D(Collider2D obj){
		// An enemy in range takes over only when there is no target or the target is a Head. Once
		// an enemy is being followed, other enemies do not replace it until it is gone.
		if (FollowTarget == null || FollowTarget.tag == "Head") {
			if (obj.gameObject.tag == "Enemy") {
				FollowTarget = obj.gameObject;
				CancelInvoke ("FollowObj");
				InvokeRepeating ("FollowObj", 0f, 0.1f);
			}
		}
	}
	private void OnTriggerEnter2D(Collider2D obj){
		switch(obj.gameObject.tag){
		case "Enemy":
				FollowTarget = obj.gameObject;
				// The repeat is cancelled before it is restarted, so only one FollowObj schedule
				// runs at a time.
				CancelInvoke ("FollowObj");
				InvokeRepeating ("FollowObj", 0f, 0.1f);

			break;
		case "Head":
			obj.gameObject.GetComponent<BaseBihaviour>().StartRecuperative();
			// A Head is followed only in Normal status. Entering its trigger then switches away
			// from any enemy target.
			if(Param.Status == "Normal"){
				FollowTarget = obj.gameObject;
				CancelInvoke ("FollowObj");
				InvokeRepeating ("FollowObj" , 0f , 0.1f);
			}
			break;
		case "Subordinate":
			obj.gameObject.GetComponent<BaseBihaviour>().StartRecuperative();
			break;
		}
	}

	private void OnTriggerExit2D(Collider2D obj){
		switch(obj.gameObject.tag){
		case "Head":
			obj.gameObject.GetComponent<BaseBihaviour>().StopRecuperative();
			// Following stops only when the one followed leaves.
			if(obj.gameObject == FollowTarget) CancelInvoke ("FollowObj");
			break;
		case "Subordinate":
			obj.gameObject.GetComponent<BaseBihaviour>().StopRecuperative();
			break;
		case "Enemy":
				if(obj.gameObject == FollowTarget) CancelInvoke ("FollowObj");
			break;
		}
	}
	
	private void FollowObj (){
		//auto move
		try{
			// Three bands of distance. Beyond 90 the force is Speed times the offset, so at 100
			// away with Speed 1.4 it has magnitude 140. Between 36 and 90 it is 30% of that, so at
			// 50 away it is 21. Within 36 no force is applied.
			if(Vector3.Distance(FollowTarget.gameObject.transform.position , transform.position) > 90f){
				rigidbody.AddForce (Param.Speed * (FollowTarget.gameObject.transform.position - transform.position));
			}else if(Vector3.Distance(FollowTarget.gameObject.transform.position , transform.position) > 36f){
				rigidbody.AddForce(Param.Speed * 0.3f * (FollowTarget.gameObject.transform.position - transform.position));
			}
		}catch(System.Exception){
		
		}
	}
}
