/*
 * Shows the current subordinate count over the cap. The cap is read once at start, so later cap
 * raises from LevelUp show only after this object restarts.
 */
using UnityEngine;

public class CurrentSceneSubTotal : MonoBehaviour {

	UnityEngine.UI.Text OutSubTotal;
	string form;

	void Start () {
		OutSubTotal = GetComponent<UnityEngine.UI.Text> ();
		form = "/" + SetObject.SubTotalMax;
	}

	void Update () {
		OutSubTotal.text = SetObject.SubTotal.ToString() + form;
	}
}
