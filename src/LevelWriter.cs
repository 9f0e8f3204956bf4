/*
 * Writes "Lv." plus the parent body's level through a TextWriter. It writes once at start and
 * again whenever AddExpPoint calls Level.
 */
using UnityEngine;

public class LevelWriter : MonoBehaviour {

	[SerializeField]
	TextWriter text;

	BaseBihaviour param;

	void Start () {
		SetUp ();
	}

	void SetUp () {
		// ステータス取得用
		param = transform.parent.GetComponent <BaseBihaviour> ();
		Level ();
	}

	public void Level () {
		text.Write ("Lv."+param.Level);
	}
}
