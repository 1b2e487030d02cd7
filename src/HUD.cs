using UnityEngine;

/// <summary>
/// Shows the running score in this object's TextMesh.
/// </summary>
public class HUD : MonoBehaviour {

	public void addScore(int score) {
		GetComponent<TextMesh>().text = score.ToString();
	}
}
