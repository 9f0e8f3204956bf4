/*
 * A singleton that fades a CanvasGroup's alpha over fadeTime seconds using coroutines. FadeOut
 * first clears the material of the first Image found under each direct child and then lowers alpha
 * to 0. FadeIn raises alpha to 1.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager> {

	public void Out () {
		GetComponent<CanvasGroup> ().alpha = 0f;
	}

	// fadeTime(秒)かけてフェードイン
	public void FadeOut(int fadeTime){ // フェード開始
		foreach (Transform imgTransForm in transform) {
			UnityEngine.UI.Image img = imgTransForm.gameObject.GetComponentInChildren<UnityEngine.UI.Image>();
			if(img != null)	img.material = null;

		}
		StartCoroutine( DoFadeOut(fadeTime) ); // フェードイン開始
	}

	public void FadeIn (int fadeTime) {
		StartCoroutine( DoFadeIn(fadeTime) ); // フェードアウト開始
	}



	IEnumerator DoFadeOut(int ft){
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while(canvasGroup.alpha>0){
			// Each frame lowers alpha by deltaTime / ft, so ft = 1 empties the group in about one
			// second.
			canvasGroup.alpha -= Time.deltaTime / ft;
			yield return null;
		}
	}

	IEnumerator DoFadeIn(int ft){
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		while(canvasGroup.alpha<1){
			canvasGroup.alpha += Time.deltaTime / ft;
			// The clamp stops alpha overshooting 1 on the last frame.
			if(canvasGroup.alpha > 1){
				canvasGroup.alpha = 1;
			}
			yield return null;
		}
	}
}
