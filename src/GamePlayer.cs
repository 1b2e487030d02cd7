using UnityEngine;

/// <summary>
/// No behaviour yet; holds references for other scripts.
/// </summary>
public class GamePlayer : MonoBehaviour {
	
	public GameplayController controller;
	public PlayerParent parent;
	
	public bool isGameStart;

	public HUD hud;

	int index = 0;

	float stepTime = 0.2f;
	int rotateValue = 10;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
