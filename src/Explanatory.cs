using UnityEngine;

/// <summary>
/// Holds no code; attached only as a component.
/// </summary>
public class Explanatory : MonoBehaviour {

}
