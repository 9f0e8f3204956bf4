using UnityEngine;

/// <summary>
/// Holds no code; Start and Update are empty.
/// </summary>
public class DropExperiencePoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
