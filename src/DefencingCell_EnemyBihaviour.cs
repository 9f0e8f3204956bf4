/*
 * Sets the stats of a slow, heavily defended enemy once at start. Speed 0 makes its follow force
 * zero, and HitPoint ranges from 30000 to 49999.
 */
using UnityEngine;

public class DefencingCell_EnemyBihaviour : MonoBehaviour {

	BaseBihaviour Param;

	void Start () {
		Param = GetComponent<BaseBihaviour> ();
		Param.name = "Defencing Cell";

		Param.Level		= 50;
		Param.HitPoint	= Random.Range(30000,50000);
		Param.ExpPoint  = 100900;
		Param.MaxExpPoint = 100900;
		Param.Attack	= 60;
		Param.Defense	= 100;
		Param.Resilience= 3;
		Param.Speed		= 0f;
	}
}
