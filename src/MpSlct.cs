/*
 * Handles taps on map stages. The first tap on a stage selects it, pulses its scale and pans
 * MnCamera over it. A second tap on the same stage zooms in and fades to blue, then loads the
 * scene named after the stage's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MpSlct : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	private string clickpnt;
	private bool clickflg;
	[SerializeField]
	private GameObject MnCamera;

	public void OnMapStageDown(){
		ClickProcess (gameObject.name , gameObject);
	}

	void ClickProcess (string stageName , GameObject stage) {
		if (clickflg == false) {
			clickpnt = stageName;
			clickflg = true;

			iTween.ScaleFrom (stage , iTween.Hash ("x" , 0.024 , "y" , 0.024 , "time" , 1.6f));
			iTween.MoveTo (MnCamera , iTween.Hash ("x" , stage.transform.position.x , "y" , stage.transform.position.y , "time" , 1f , "delay" , 0.5f));

		} else {
			if (clickpnt == stageName) {
				iTween.MoveTo (MnCamera , iTween.Hash ("z" , stage.transform.position.z - 0.3f , "time" , 0.8f , "delay" , 0.1f));
				CameraFade.StartAlphaFade (Color.blue , false , 1.0f , 0.0f , () => {
					Application.LoadLevel (stageName);	
				});

			}
		}


		// A tap on another stage while one is selected only records that stage's name and clears
		// clickflg. The next tap on it then selects it, and one more tap loads it.
		if (clickpnt != stageName) {
			clickpnt = stageName;
			clickflg = false;
		}
	}
}
