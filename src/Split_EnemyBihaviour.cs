/*
 * At Start, writes the Split enemy's stats into the sibling BaseBihaviour. HitPoint is 900 to
 * 1599, because the integer Random.Range excludes its maximum.
 */
using UnityEngine;

public class Split_EnemyBihaviour : MonoBehaviour {
	BaseBihaviour Param ;
	void Start(){
		Param = GetComponent<BaseBihaviour> ();
	
		Param.name = "Split";
		Param.Level = 5;
		Param.HitPoint = Random.Range (900 , 1600);
		Param.ExpPoint = 6000;
		Param.MaxExpPoint = 200;
		Param.Attack = 100;
		Param.AttackRate = 0.9f;
		Param.Defense = 30;
		Param.Resilience = 3;
		Param.Speed = - 1.3f;
	}
}
