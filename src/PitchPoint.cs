using UnityEngine;

// Start position of pitch
public class PitchPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Editor-only marker: a small red sphere at the pitch start position.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 0.05f);
	}
}
