/*
 * At Start, writes the worm's stats, with HitPoint from 300 to 999. Every frame it adds a unit
 * rightward force, regardless of Speed.
 */
using UnityEngine;

public class Worm_EnemyBihaviour : MonoBehaviour {
	BaseBihaviour Param ;
	void Start(){
		Param = GetComponent<BaseBihaviour> ();
		Param.name = "worm";

		Param.Level = 5;
		Param.HitPoint = Random.Range (300 , 1000);
		Param.ExpPoint = 12000;
		Param.Attack = 60;
		Param.Defense = 10;
		Param.Speed = 200f;
	}
	void Update(){
		Param.rigidBody.AddForce (Vector2.right);
	}
}
