/*
 * Holds every creature stat with its default values, and holds the fixed increments that LevelUp
 * adds. BaseBihaviour inherits it. The per-type scripts and the UI read and write the stats
 * through the plain get/set properties below.
 */
using UnityEngine;

public class BaseParameter :MonoBehaviour {


	// パラメータ initial
	string name					= string.Empty;
	/// <summary>
	/// The starting values apply until another script overwrites them, as the enemy and head
	/// scripts do at Start.
	/// </summary>
	int maxHitPoint				= 60;
	int hitPoint				= 60;
	int level					= 1;
	int maxLevel				= 99;
	int expPoint				= 100;
	int maxExpPoint				= 200;
	int attack					= 5;
	float attackRate			= 0.30f;
	int defense					= 3;
	int resilience				= 3;
	float resilienceRate		= 0.30f;
	float speed					= 300f;
	float swimSpeed				= -32f;
	float maxSpeed				= 300f;
	int evasion					= 3;
	string status				= "Normal";
	string attribution			= string.Empty;

	// 継承用変数
	float mutation				= 0.01f;	// 変異確率
	string mutationTable		= "Subordinate_Line";

	// レベルアップの値
	int upMaxHitPoint			= 30;
	int upMaxExpPoint			= 700;
	int upAttack				= 10;
	float upAttackRate			= -0.001f;
	int upDefense				= 7;
	int upResilience			= 1;
	float upSpeed				= 20f;
	float upSwimSpeed			= 10f;
	float upMaxSpeed			= 20f;
	int upEvasion				= 1;
		
	// レベルアップ
	public void LevelUp () {
		// One level from the defaults gives level 2, MaxHitPoint 90, MaxExpPoint 900, Attack 15,
		// AttackRate 0.299, Defense 10, Resilience 4, Speed 320 and Evasion 4. HitPoint itself is
		// not raised.
		level ++;
		maxHitPoint	+= upMaxHitPoint;
		maxExpPoint += upMaxExpPoint;
		// Leftover experience is carried by AddExpPoint after this reset, not by LevelUp.
		expPoint = 0;
		attack = attack + upAttack;
		attackRate = attackRate + upAttackRate;
		defense = defense + upDefense;
		resilience = resilience + upResilience;
		speed = speed + upSpeed;
		maxSpeed = maxSpeed + upMaxSpeed;
		evasion = evasion + upEvasion;
		// Every tenth head level, such as levels 10 and 20, raises the shared subordinate cap by
		// one.
		if(gameObject.tag == "Head" && level % 10 == 0) SetObject.SubTotalMax ++;
	}

	public int MaxHitPoint {
		get {return maxHitPoint;}
		set {maxHitPoint = value;}
	}
	public int HitPoint {
		get {return hitPoint;}
		set {hitPoint = value;}
	}
	public int Level {
		get {return level;}
		set {level = value;}
	}

	public int MaxLevel {
		get {return maxLevel;}
		set {maxLevel = value;}
	}

	public int ExpPoint {
		get {return expPoint;}
		set {expPoint = value;}
	}
	public int MaxExpPoint {
		get {return maxExpPoint;}
		set {maxExpPoint = value;}
	}
	public int Attack {
		get {return attack;}
		set {attack = value;}
	}
	public float AttackRate {
		get {return attackRate;}
		set {attackRate = value;}
	}
	public int Defense {
		get {return defense;}
		set {defense = value;}
	}
	public int Resilience {
		get {return resilience;}
		set {resilience = value;}
	}
	public float ResilienceRate {
		get {return resilienceRate;}
		set {resilienceRate = value;}
	}
	public float Speed {
		get {return speed;}
		set {speed = value;}
	}
	public float UpSpeed {
		get {return upSpeed;}
		set {upSpeed = value;}
	}
	public float SwimSpeed {
		get {return swimSpeed ;}
		set {swimSpeed = value; }
	}

	public float MaxSpeed {
		get {return maxSpeed;}
		set {maxSpeed = value;}
	}
	public float UpMaxSpeed {
		get {return upMaxSpeed;}
		set {upMaxSpeed = value;}
	}
	public int Evasion {
		get {return evasion;}
		set {evasion = value;}
	}
	public string Status{
		get {return status;}
		set {status = value;}
	}

	public string Attribution{
		get {return attribution;}
		set {attribution = value;}
	}

}
