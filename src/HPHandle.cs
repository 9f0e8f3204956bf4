/*
 * Fills the HP bar image by the owner's current HitPoint divided by the HitPoint read at setup.
 * The owner is the bar's grandparent body, and BaseBihaviour calls OutHp after damage and healing.
 */
using UnityEngine;

public class HPHandle : MonoBehaviour {

	UnityEngine.UI.Image HPBar;
	float HPBarMax;
	BaseBihaviour OwnProperty;
	GameObject Body;

	void Start () {
		SetUp ();
	}

	void SetUp () {
		HPBar = GetComponent<UnityEngine.UI.Image> ();
		Body =  transform.parent.transform.parent.gameObject;	// HpBarの親オブジェクトを取得
		OwnProperty = Body.GetComponent<BaseBihaviour> ();	// ステータスを取得
		// The full bar stands for the HP at setup, not for MaxHitPoint. Example: 60 at setup and
		// 45 now fill 0.75.
		HPBarMax = OwnProperty.HitPoint;	// HPの最大値をバーに設定
	}

	// PlayerのStateにより呼び出し　HPゲージを描写
	public void OutHp (float PlayerHp) {
		// The fill comes from OwnProperty.HitPoint, not from the PlayerHp argument.
		HPBar.fillAmount = OwnProperty.HitPoint / HPBarMax;
	}

}
