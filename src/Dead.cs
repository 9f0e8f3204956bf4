/*
 * Fades the death screen in over one second. A click fades to black and loads "Opening".
 */
using UnityEngine;

public class Dead : MonoBehaviour {

	void Start () {
		GetComponent<FadeManager>().FadeIn(1);
	}

	void Update () {
		if(Input.GetMouseButtonDown(0)){
		CameraFade.StartAlphaFade (Color.black, false, 1f, 0f, () => { 
			Application.LoadLevel("Opening");});}
	}
}
