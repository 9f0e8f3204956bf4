using UnityEngine;

public class AttackValueBihaviour : MonoBehaviour {

	[SerializeField]
	FadeManager fm;
	[SerializeField]
	Rigidbody2D rb;

	void Start () {
		// Shows a floating number that fades out over one second, gets one upward push of 300 and
		// also moves up 0.4 units every frame.
		fm.FadeOut(1);
		rb.AddForce(Vector2.up*300);
	}

	void Update () {
		transform.Translate (0, 0.4f, 0);
	}
}
