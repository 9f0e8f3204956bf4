/*
 * Write replaces the text of the Text component on the same object. Start fetches that component
 * and overwrites the serialized reference.
 */
using UnityEngine;
using UnityEngine.UI ;
public class TextWriter : MonoBehaviour {
	[SerializeField]
	private Text text ;
	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<Text>();
	}
		
	public void Write(string _text){
		text.text = _text;
	}
}
