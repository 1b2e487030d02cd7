/*
 * Player shot that moves up each unpaused frame and is destroyed above MaxY; hitting a Prop raises
 * Constant.score and passes the new total to the HUD object.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
	
	public float speed = 800;
	public float MaxY = 500;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Constant.gameInPauseState) {
			// While paused the shot stays put and is never culled.
			transform.Translate(Vector3.up * Time.deltaTime * 0);
		} else {
			transform.Translate(Vector3.up * Time.deltaTime * speed);
			
			if (transform.position.y > MaxY)	{
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		Prop prop = collider.gameObject.GetComponent<Prop>();
		if (prop != null) {
			Constant.score++;
			GameObject.Find ("HUD").GetComponent<HUD>().addScore(Constant.score);
			Destroy(gameObject);
		}
}
}
