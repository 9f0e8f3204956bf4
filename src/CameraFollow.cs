/*
 * Moves the camera toward the "Head"-tagged object at the z distance measured at start. If none
 * exists, the lookup throws and a Head prefab is spawned, at a fixed point in "Opening" or at the
 * origin elsewhere.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	[SerializeField]
	public Transform target;
	[SerializeField]
	GameObject Head;

	Vector3 offset;
	float smoothing = 3.5f;
	float playDistance = -167f;


	void Start () {
		// ゲーム停止用の座標
		try{
		target = GameObject.FindGameObjectWithTag("Head").transform;
		playDistance = this.transform.position.z - target.position.z;
		offset = new Vector3(0,0,playDistance);}
		// オープニング時、カメラが追従するオブジェクトがないため生成
		catch(System.Exception){
			if(Application.loadedLevelName == "Opening"){
				Head = Instantiate(Head,new Vector2(-1224,-41),Quaternion.identity)as GameObject;}
			else{
				Head = Instantiate(Head,Vector2.zero,Quaternion.identity)as GameObject;}
			// The camera follows the spawned prefab's "Body" child, not its root.
			target =  Head.transform.FindChild("Body");
			playDistance = this.transform.position.z - target.position.z;
			offset = new Vector3(0,0,playDistance);		
		}
	}

	void FixedUpdate () {
		try{
		Vector3 newPos = target.position + offset;
		// Each physics step covers 3.5 × deltaTime of the remaining gap. Errors, such as a
		// destroyed target, are swallowed.
		transform.position = Vector3.Lerp(transform.position, newPos,smoothing
		                                  *Time.deltaTime);}
		catch (System.Exception){
		}
	}

}
