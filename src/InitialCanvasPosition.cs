/*
 * Keeps a canvas at FollowObject's position, shifted left by X and upright, by repositioning it
 * every 0.01 s. Errors from a missing or destroyed target are swallowed.
 */
using UnityEngine;

public class InitialCanvasPosition : MonoBehaviour {

	public GameObject FollowObject;
	[SerializeField]
	float X; 

	// Use this for initialization
	void Start () {
		InvokeRepeating("PositionCoordinate", 0, 0.01f);
	}

	void PositionCoordinate () {
		try{
		Vector2 tmpChange = FollowObject.transform.position;
		tmpChange.x -= X;
		transform.position = tmpChange;  //頭上にキャンバスを描く
		transform.rotation = Quaternion.identity;
		}
		catch(System.Exception){}
	}
}
