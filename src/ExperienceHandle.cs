/*
 * Fills the experience bar image by the ratio of ExpPoint to MaxExpPoint. The stats come from the
 * bar's grandparent body, and AddExpPoint redraws the bar.
 */
using UnityEngine;

public class ExperienceHandle : MonoBehaviour {

	UnityEngine.UI.Image EpBar;
	GameObject Body;
	BaseBihaviour param;

	void Start () {
		SetUp ();
	}

	void SetUp () {
		EpBar = GetComponent<UnityEngine.UI.Image> ();
		Body =  transform.parent.transform.parent.gameObject;	// ExperienceBarの親オブジェクトを取得
		// ステータス取得用
		param = Body.GetComponent<BaseBihaviour> ();
		OutEp ();
	}

	public void OutEp () {
		// The float cast prevents integer division, so 100/200 gives 0.5.
		EpBar.fillAmount = (float)param.ExpPoint / param.MaxExpPoint;
	}
}
