/*
 * Enemy shot that moves down each unpaused frame and is destroyed below -MaxY (-500 with the
 * default), and removed on contact with a GamePlayer.
 */
using UnityEngine;

public class FireEnemy : MonoBehaviour {
	
	public float speed = 800;
	public float MaxY = 500;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Constant.gameInPauseState) {
			transform.Translate(Vector3.up * Time.deltaTime * 0);
		} else {
			transform.Translate(Vector3.down * Time.deltaTime * speed);
			
			if (transform.position.y < -MaxY)	{
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter(Collider collider) {

		GamePlayer player = collider.gameObject.GetComponent<GamePlayer>();
		if (player != null) {
			// Disabled first so no more triggers fire before the deferred Destroy runs.
			gameObject.collider.enabled = false;
			Destroy(gameObject);
		}
	}
}
