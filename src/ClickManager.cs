/*
 * On a left click, finds the collider under the cursor. For heads, subordinates and enemies it
 * shows one status panel that follows the clicked object and lists its name, level, HP,
 * experience, attack and defense.
 */
using UnityEngine;

public class ClickManager : MonoBehaviour {

	[SerializeField]
	GameObject ParamPanel;

	GameObject paramPanel;
// クリックしてマウスカーソルがあるオブジェクトを知る
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// スクリーン座標をワールド座標に変換
			Vector3 screenPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// タップ位置からレイキャストして、オブジェクトを取得
			Collider2D collider = Physics2D.OverlapPoint(screenPoint);
			// A click on empty space leaves any open panel in place.
			if(collider == null) return;
			GameObject character = collider.transform.gameObject;
			if(character.tag == "Subordinate" || character.tag == "Enemy" || character.tag == "Head"){
				// Destroying the previous panel keeps at most one panel open.
				if(paramPanel != null)Destroy(paramPanel);
				Debug.Log(character.name);
				// ステータス取得用
				BaseParameter param = character.GetComponent<BaseParameter>();
				paramPanel = Instantiate(ParamPanel,character.transform.position,Quaternion.identity)as GameObject;
				// InitialCanvasPosition uses this object to keep the panel above the clicked
				// character.
				paramPanel.GetComponent<InitialCanvasPosition>().FollowObject = character;
				GameObject textObj = paramPanel.transform.FindChild("ParameterText").gameObject;
				textObj.GetComponent<UnityEngine.UI.Text>().text = "種名    : " + character.name
																+"\nレベル: " + param.Level
																+"\n体力  : "+param.HitPoint+"/"+param.MaxHitPoint
																+"\n経験値: " + param.ExpPoint+"/"+param.MaxExpPoint
																+"\n攻撃力: " + param.Attack
																+"\n防御力: " + param.Defense;
			}
		}
	}
}
