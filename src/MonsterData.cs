/*
 * A ScriptableObject asset holding a list of creature stat rows, each with a position and
 * rotation. No code in this class reads the list or applies it to creatures.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterData : ScriptableObject {
	[System.Serializable]
	public class Param
	{
		public string GameObjectName;
		public int    Level;
		public int    HitPoint;		// 体力
		public int    ExperiencePoint;		// 経験値
		public int    Attack;		// 攻撃力
		public int    Defense;	// 防御力
		public int    Resilience;		// 回復力
		public float  Speed;		// 泳ぐ速度
		public int    Evasion;		// 回避力
		public string Status;
		public string Attribution;		//属性


		public Vector3 Position;		//デバックがしやすいよう座標も宣言
		public Quaternion Rotation;
	}

	public List<Param> list = new List<Param>();
}
