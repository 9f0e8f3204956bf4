/*
 * Controls the player's head. While the mouse is held, each physics step pushes the body relative
 * to the cursor, with a stronger push on the press frame, and spawns a ripple there. Touching
 * enemies starts and stops their damage loops with the head's Attack. Enemies entering the trigger
 * are chased every 0.3 s, and subordinates overlapping it heal through their own Recuperative
 * loop.
 */
using UnityEngine;

public class HeadControl : MonoBehaviour {

	Vector3 clkPos;
	Rigidbody2D rigidbody;
	BaseBihaviour Param;

	[SerializeField]
	GameObject OnClickWave;
	[SerializeField]
	GameObject CameraObj;
	Vector3 cameraPos;
	float cameraz;
	Vector3 cVec;
	Vector3 fVec;
	GameObject FollowTarget;

	void Start () {
		SetUp ();
	}

	void SetUp () {
		MovingScene ();
		cameraz = GameObject.FindGameObjectWithTag ("MainCamera").transform.position.z;
		rigidbody = gameObject.GetComponent<Rigidbody2D> ();
		Param = gameObject.GetComponent<BaseBihaviour>();
		// This renames the object to "Head", and the click panel shows that name.
		Param.name = "Head";
		Param.HitPoint = 80;
		// With a negative SwimSpeed the push in Swim points away from the cursor.
		Param.SwimSpeed = -32f;
	}

	// クリックする間押し続けて泳ぐ
	void FixedUpdate () {
		OnClick ();
	}

	public void MovingScene () {
	}

	// クリック・進行調整
	void OnClick () {
		// クリックした時……
		if (Input.GetMouseButtonDown(0)) {
			// Playerの移動速度が一定以下であれば
			if(rigidbody.velocity.magnitude < Param.Speed) {
				// The press frame pushes with a factor of 9. The return stops the held-button
				// branch from adding a second push in the same step.
				Swim(Input.mousePosition,9f);
				return;
			}

		}
		// 指を離さなければ……
		if (Input.GetMouseButton(0)) {
			// Playerの移動速度が一定以下であれば
			if(rigidbody.velocity.magnitude < Param.Speed) Swim(Input.mousePosition,3f);
		}
	}


	// 前進
	void Swim (Vector3 mVec ,float add) {
		// ScreenToWorldPoint takes z as the distance from the camera, so -cameraz puts the point
		// at world z 0 for a camera at negative z.
		mVec.z = -cameraz;
		cVec = Camera.main.ScreenToWorldPoint (mVec);
		fVec = Vector3.Normalize (cVec - gameObject.transform.position);
		// The force is unit direction × SwimSpeed × add. Example: -32 × 9 gives a push of 288 away
		// from the cursor.
		rigidbody.AddForce (fVec * Param.SwimSpeed * add);

		// The ripple goes on the play plane too.
		mVec.z =-cameraz;						// 波動エフェクトのためz軸調整
		// The ripple spawns at the cursor's world point, and nothing here destroys it.
		Instantiate(OnClickWave,Camera.main.ScreenToWorldPoint(mVec),Quaternion.identity);		// クリックのエフェクト
	}



	// Enterと同時に呼び出し
	void OnCollisionEnter2D (Collision2D coll) {
		// Enemyタグとの衝突なら
		if(coll.gameObject.tag == "Enemy"){
			// Enemy BaseBihaviour.UnderFire reads this, so damage stops once the exit handler
			// clears it.
			Param.CollisionGameObject = coll.gameObject;
			coll.gameObject.GetComponent<BaseBihaviour>().StartUnderFire(Param.Attack , Param.AttackRate);
		}
	}

	// Exitと同時に呼び出し
	void OnCollisionExit2D (Collision2D coll) {
		if(coll.gameObject.tag == "Enemy"){
			Param.CollisionGameObject = null;
			coll.gameObject.GetComponent<BaseBihaviour>().StopUnderFire();
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		// Subordinateタグとの衝突なら
		if(coll.gameObject.tag == "Subordinate"){
			// 体力回復
			coll.gameObject.GetComponent<BaseBihaviour>().StartRecuperative();
			// Enemyタグとの衝突なら
		} else if(coll.gameObject.tag == "Enemy"){
			// 追従
			FollowTarget = coll.gameObject;
			// Repeats every 0.3 seconds until the enemy followed leaves.
			CancelInvoke("FollowObj");
			// Cancelling first keeps a single chase loop when another enemy enters.
			InvokeRepeating("FollowObj", 0 , 0.3f);
		}
	}

	// Exitと同時に呼び出し
	void OnTriggerExit2D(Collider2D coll) {
		// Subordinateタグとの衝突なら
		if(coll.gameObject.tag == "Subordinate"){
			// 体力回復
			coll.gameObject.GetComponent<BaseBihaviour>().StopRecuperative();
			// Enemyタグとの衝突なら
		} else if(coll.gameObject.tag == "Enemy" && coll.gameObject == FollowTarget){
			// A different enemy leaving does not stop the chase of the current one.
			CancelInvoke("FollowObj");
		}
	}

	// 追従
	void FollowObj () {
		try{
			// Unlike the enemy chase, there is no distance threshold: the pull is 1.3 × the
			// offset. Example: an enemy 10 units away gives 13. A destroyed target's exception is
			// swallowed.
			rigidbody.AddForce(1.3f*(FollowTarget.gameObject.transform.position-transform.position));}
		catch (System.Exception) {
		}
	}

}
