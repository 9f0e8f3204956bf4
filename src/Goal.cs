/*
 * A goal area. When an object tagged "Jump" enters, it records progress for the current scene,
 * fades to black over three seconds and then loads the next scene.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

	[SerializeField]
	string ChangeNextSceneName;
	[SerializeField]
	GameObject Manager;

	StageManager StageManager;
	string NextSceneName = "Home";

	void Start () {
		// An empty Inspector value keeps the default next scene, "Home".
		if(!string.IsNullOrEmpty(ChangeNextSceneName)) NextSceneName = ChangeNextSceneName;
		this.StageManager = Manager.GetComponent <StageManager>();
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.tag == "Jump"){
			// Progress is recorded before the fade starts, so it is saved even though the load
			// waits for the fade.
			this.StageManager.SetProgress(Application.loadedLevelName);
			CameraFade.StartAlphaFade (Color.black, false, 3f, 0f, () => { 
				Application.LoadLevel(NextSceneName);});
		}
	}
}
