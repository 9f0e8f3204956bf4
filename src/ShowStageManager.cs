/*
 * At start, reads the stage list from the StageManager on the same object. Unlocked stages are
 * faded in and locked ones have their Canvas disabled. An exception on one stage is swallowed, so
 * the rest are still processed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowStageManager : MonoBehaviour {
	private Stage[] Stage ;
	void Start () {
		Stage = gameObject.GetComponent<StageManager> ().Stage;
		foreach(Stage s in Stage){
			try{
				if(s.Progress == true){
					s.Object.GetComponent<FadeManager>().FadeIn(1);
				}else{
					s.Object.GetComponent<Canvas>().enabled = false;
				}
			}catch(System.Exception){

			}
		}
	}
}
