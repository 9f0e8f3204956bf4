/*
 * Spawns subordinates and drops DNA pickups. Every spawn checks a static count against a static
 * cap, so the limit is shared by every SetObject and survives scene loads. PutOut scales an
 * experience amount by the current subordinate count. DNADrop then breaks that amount into pickups
 * one at a time.
 */
using System.Collections;
using UnityEngine;

public class SetObject : MonoBehaviour {
	[SerializeField]
	private GameObject Subordinate;
	[SerializeField]
	private GameObject BossChild;
	[SerializeField]
	private GameObject HeartsParticle;
	[SerializeField]
	private GameObject DeathParticle;
	[SerializeField]
	private GameObject DNA_100;
	[SerializeField]
	private GameObject DNA_500;
	[SerializeField]
	private GameObject DNA_3000;
	[SerializeField]
	private GameObject DNA_30000;

	private static int subTotal;
	private static int subTotalMax = 10;

	private void Start () {
		// In Home with fewer than 9 subordinates, two are spawned at the origin. With 8 and the
		// default cap of 10, both are created.
		if (Application.loadedLevelName == "Home" && subTotal < 9) {
			BirthSubChild (2 , Vector2.zero);
		}
	}
	public static int SubTotal{
		get{ return subTotal; }
		set{ subTotal = value; }
	}

	public static int SubTotalMax{
		get{ return subTotalMax; }
		set{ subTotalMax = value; }
	}



	public bool BirthSubChild (int litterSize , Vector2 birPos){
		bool born = false;
		// The cap is checked on each iteration, so a litter can be partial. With subTotal 9, cap
		// 10 and litterSize 2, one is spawned and true is returned. The result is false only when
		// none were spawned.
		for (int i = 0; i < litterSize; i++) {
			//弟子上限に達していない場合
			if (subTotal < subTotalMax) {
				Instantiate (Subordinate , birPos , Quaternion.identity);
				SubTotal++;
				Debug.Log (SubTotal);
				born = true;
			}
		}
		return born;
	}

	/// <summary>
	/// Same as the other overload, but spawns the given prefab instead of Subordinate and does not
	/// log the count.
	/// </summary>
	public bool BirthSubChild (int litterSize , Vector2 birPos , GameObject child ){
		bool born = false;
		for (int i = 0; i < litterSize; i++) {
			//弟子上限に達していない場合
			if (subTotal < subTotalMax) {
				Instantiate (child , birPos , Quaternion.identity);
				subTotal ++;
				born = true;
			}
		}
		return born;
	}

	public void PutOut(int Ep , Vector2 origin){

		try{
			StartCoroutine(DNADrop(Ep * SubTotal , origin));
		}catch(System.Exception){
		}
	}


	IEnumerator DNADrop(int ep , Vector2 origin){
		// Greedy split into 30000/3000/500/100 pickups, one every 0.1 s, while more than 100
		// remains. For example, 3650 gives 3000, 500 and 100, and the last 50 is dropped. 200
		// gives a single 100, and 100 or less drops nothing.
		while(ep > 100){
			if (ep >= 30000) {
				ep -= 30000;
				Instantiate (DNA_30000 , origin , Quaternion.identity);
				yield return new WaitForSeconds (0.1f);
			} else if (ep >= 3000) {
				ep -= 3000;
				Instantiate (DNA_3000 , origin , Quaternion.identity);
				yield return new WaitForSeconds (0.1f);
			} else if (ep >= 500) {
				ep -= 500;
				Instantiate (DNA_500 , origin , Quaternion.identity);
				yield return new WaitForSeconds (0.1f);
			} else if (ep >= 100) {
				ep -= 100;
				Instantiate (DNA_100 , origin , Quaternion.identity);
				yield return new WaitForSeconds (0.1f);
			} else if (ep < 100) {
				Debug.Log ("Never through if not pop this text to kill");
				break;
			}
		}
	}
}
