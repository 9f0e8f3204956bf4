/*
 * Rotates a 2D transform about the Z axis so that its chosen forward axis, up or right, points at
 * a target.
 */
using UnityEngine;

public static class TransformExtensions {
	public static void LookAt2D(this Transform self,Transform target ,Vector2 forward){
		LookAt2D (self , target.position , forward);
	}
	public static void LookAt2D(this Transform self,Vector3 target , Vector2 forward){
		//頭部が向いている方向が正面となるか
		float rot_offset = GetForwardDiffPoint (forward);

		Vector3 diff = target - self.position;
		// Atan2 gives the angle of the direction measured from +x. For a target straight above it
		// is 90, and with forward up the 90 offset makes the rotation 0.
		float mv_rot = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

		self.rotation = Quaternion.AngleAxis(mv_rot - rot_offset, Vector3.forward);
	}
	private static float GetForwardDiffPoint(Vector2 forward){
		// Any forward vector other than up or right gets the same zero offset as right.
		if (forward.Equals (Vector2.up)) {
			return 90f;
		} else if (forward.Equals (Vector2.right)) {
			return 0f;
		} else
			return 0f;	
	}
}
