using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; it has no start or per-frame behaviour.
/// </summary>
public class Gui : MonoBehaviour {
	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {
		
	}
}
