/*
 * Destroys its own GameObject LifeTime seconds after Start.
 */
using UnityEngine;

public class TimeSpanDestroyer : MonoBehaviour {
	[SerializeField]
	private float LifeTime;
	void Start () {
		Destroy (gameObject , LifeTime);
	}
}
