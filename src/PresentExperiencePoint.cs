/*
 * Experience pickup. When a Head or Subordinate enters its trigger, it is pulled toward that
 * object every 0.1 s. When it collides with one, it adds ExperiencePoint to that object's
 * BaseBihaviour, pulses the object's scale, spawns GetParticle and destroys itself.
 */
using UnityEngine;

public class PresentExperiencePoint : MonoBehaviour {

	[SerializeField]
	private int ExperiencePoint;
	[SerializeField]
	private Rigidbody2D rigidbody;
	[SerializeField]
	private GameObject GetParticle;
	private GameObject Target;

	private void OnCollisionEnter2D(Collision2D obj){
		if (obj.gameObject.tag == "Head" || obj.gameObject.tag == "Subordinate") {
			obj.gameObject.GetComponent<BaseBihaviour> ().AddExpPoint (ExperiencePoint);
			iTween.ScaleFrom (obj.gameObject, iTween.Hash("x" , 1.1 ,"y" , 1.1 , "time" , 0.7f));
			Instantiate (GetParticle , transform.position , Quaternion.identity);
			Destroy (gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D obj){
		if (obj.gameObject.tag == "Head" || obj.gameObject.tag == "Subordinate") {
			// Target switches to whichever qualifying object entered most recently.
			Target = obj.gameObject;
			InvokeRepeating ("FollowObj" , 0f , 0.1f);
		}
	}
	private void OnTriggerExit2D(Collider2D obj){
		if (obj.gameObject.tag == "Head" || obj.gameObject.tag == "Subordinate") {
			// Any Head or Subordinate leaving stops the pull, even if it is not the current
			// Target.
			CancelInvoke ("FollowObj");
		}
	}
	private void FollowObj (){
		//auto move
		try{
			// The force is 0.001 times the offset, so the pull grows with distance. Any exception,
			// for example from a destroyed Target, is swallowed and the tick applies no force.
			rigidbody.AddForce (0.001f * (Target.gameObject.transform.position - transform.position));
		}catch(System.Exception){
			
		}
	}
}
