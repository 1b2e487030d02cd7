/*
 * Pickup that falls each unpaused frame and is destroyed once below MaxY, which is already
 * negative here; it is removed when a GamePlayer touches it.
 */
using UnityEngine;

public class HealthDrop : MonoBehaviour {
	
	public float speed = 800;
	public float MaxY = -500;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Constant.gameInPauseState) {
			transform.Translate(Vector3.down * Time.deltaTime * 0);
		} else {
			transform.Translate(Vector3.down * Time.deltaTime * speed);
			
			if (transform.position.y < MaxY)	{
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		
		GamePlayer player = collider.gameObject.GetComponent<GamePlayer>();
		if (player != null) {
			// Turning off the collider stops repeat triggers before the deferred Destroy.
			transform.collider.enabled = false;
			Destroy(gameObject);
		}
	}
}
