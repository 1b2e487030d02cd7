/*
 * On Start, sets up endless linear iTween ping-pong motion: the object slides 430 local units
 * toward x = 0 and back while spinning 800 degrees about z, with both directions mirrored for
 * objects left of the origin. Public helpers toggle an object's visibility and retime the running
 * tweens.
 */
using UnityEngine;
using System.Collections;

public class MoveEnmy : MonoBehaviour {

	Vector3 orignalPosition;
	public float time = 1.7f;

	float zValue = -800;

	// Update is called once per frame
	void Update () {
	}

	void Start() {
		StartCoroutine(moveEnemy(time, gameObject));
	}
	
	IEnumerator moveEnemy(float time, GameObject gameObject)
	{
		float xRange = 430;
		// For x = -200 the target x becomes -200 + 430 = 230 and zValue becomes 800, so the spin
		// target changes from z + 800 to z - 800.
		if (transform.localPosition.x < 0) {
			xRange = -xRange;
			zValue = -zValue;
		}
		
		Debug.Log("transform.localPosition.x = " + transform.localPosition.x);
		iTween.MoveTo(gameObject, iTween.Hash("name","Car",
		                                      "position", new Vector3(transform.localPosition.x - xRange, transform.localPosition.y, -1),
		                                      "time", time,
		                                      "easetype", iTween.EaseType.linear,
		                                      "looptype", iTween.LoopType.pingPong,
		                                      "islocal", true));

		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z-zValue),
		                                        "time", time,
		                                        "looptype", iTween.LoopType.pingPong,
		                                        "easetype", iTween.EaseType.linear,
		                                        "islocal", true));

		Debug.Log("angle : " + zValue);
		yield return new WaitForSeconds(0);
	}

	public void setBarEnemyVisibility(GameObject obj, bool visibility) {
		obj.SetActive(visibility);
	}

	public void setBarEnemySpeed(GameObject obj, float time) {
		// Applies the new time to each iTween component on this object.
		foreach(iTween anim in GetComponents<iTween>()) {
			anim.time = time;
		}
	}
}
