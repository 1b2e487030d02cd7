using UnityEngine;

/// <summary>
/// Placeholder behaviour with no logic; it can mark opponent objects.
/// </summary>
public class Opponent : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
