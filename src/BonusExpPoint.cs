/*
 * Adds a flat 7900 to ExpPoint one second after start. It sets the property directly, so no
 * level-up loop or bar redraw runs.
 */
using UnityEngine;

public class BonusExpPoint : MonoBehaviour {

	BaseBihaviour Param;
	const int BonusPoint = 7900;

	void Start () {
		Param = GetComponent<BaseBihaviour> ();
		Invoke("AddExpPoint", 1f);
	}

	void AddExpPoint () {
		Param.ExpPoint += BonusPoint;
	}
}
