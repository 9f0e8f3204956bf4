/*
 * Sets the boss's stats once at start, with HitPoint drawn from 14000 to 15999. Assigning
 * Param.name here renames the object, and ClickManager shows that name.
 */
using UnityEngine;

public class Boss_EnemyBihaviour : MonoBehaviour {

	BaseBihaviour Param;

	void Start () {
		Param = GetComponent<BaseBihaviour> ();
		Param.name = "Boss";

		Param.Level		= 40;
		Param.HitPoint	= Random.Range(14000,16000);
		Param.ExpPoint  = 100000;
		Param.MaxExpPoint = 60000;
		Param.Attack	= 200;
		Param.AttackRate = 1f;
		Param.Defense	= 0;
		Param.Resilience= 30;
		Param.Speed		= 9.4f;
	}
}
