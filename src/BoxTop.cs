using UnityEngine;

/// <summary>
/// Trigger only logs when a PlayerParent enters; no other effect.
/// </summary>
public class BoxTop : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D collision) {
		PlayerParent player = collision.gameObject.GetComponent<PlayerParent>();
		if (player != null) {
			Debug.Log("OnTriggerEnter2D - BoxTop");
		}
	}
}
