/*
 * Keeps one StageManager, builds the fixed stage list and overlays unlock flags stored in
 * PlayerPrefs. SetProgress unlocks the stage after a cleared one and saves all flags.
 */
using UnityEngine;

public class StageManager : SingletonMonoBehaviour<StageManager> {
	private int CurrentProgress; 
	public Stage[] Stage;
	[SerializeField]
	private GameObject stage_Home;
	[SerializeField]
	private GameObject stage_1;
	[SerializeField]
	private GameObject stage_2;
    [SerializeField]
    private GameObject stage_3;
    [SerializeField]
    private GameObject stage_Boss;
	[SerializeField]
	private GameObject stage_HideWorld;
	
	void Awake () {
		if (this != StageManager.Instance) {
			// Only the duplicate component is destroyed, not its GameObject.
			Destroy (this);
			return;
		}
		if (Application.loadedLevelName == "Opening") {
			// Entering Opening erases all saved prefs, so every stage except Home then loads as
			// locked.
			PlayerPrefs.DeleteAll ();
		}
		Set ();//ステージの設定
		Load ();//読込されたものとかぶせてく
	}

	private void Set(){
		Stage = new Stage[]{new Stage("Home",stage_Home ,true) , new Stage("Map_0101",stage_1,true) ,new Stage("Map_0102",stage_2 , false),new Stage("Map_0103",stage_3,false),new Stage("Boss" , stage_Boss , false) , new Stage("HideWorld" , stage_HideWorld , false)};
	}

	private void Load(){
		for(int i = 0 ; i < Stage.Length ; i++){
			// Keys are Flg000 to Flg005 by array index, so reordering the stages in Set changes
			// which flag each one reads.
			string key = string.Format("Flg{0:D3}" , i);
			// A missing key reads as 0, so this overrides the defaults from Set. Map_0101 stays
			// locked unless a 1 was saved for it, and only index 0 is forced back to unlocked.
			Stage [i].Progress = PlayerPrefs.GetInt (key) == 0 ? false : true;
		}
		Stage [0].Progress = true;
	}

	public void Save(){
		for(int i = 0 ; i < Stage.Length ; i++){
			string key = string.Format("Flg{0:D3}" , i);
			PlayerPrefs.SetInt (key , Stage[i].Progress ? 1 : 0);
		}
	}

	/// <summary>
	/// Sets the progress.
	/// </summary>
	/// <param name="currentStage">Current stage.</param>
	public void SetProgress(string currentStage){
		try{
			for(int i = 0 ; i < Stage.Length ; i ++){
				// Unlocking goes by array position: clearing Map_0101 unlocks Map_0102. For the
				// last stage, i + 1 is out of range, so the exception is logged and Save is
				// skipped.
				if(Stage[i].Name == currentStage){
					Stage[i + 1].Progress = true;
				}
			}
			Save();
		}catch(System.Exception e){
			Debug.Log(e.ToString());
		}
	}
}
