/*
 * Declares a parameterless delegate type and a static event. No code in this class raises it.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {

	public delegate void Death();  // デリゲート型宣言
	public static event Death TimeToDie;   // デリゲート型のイベント宣言

}
