/*
 * Blinks a tk2dSprite's alpha only while Constant.startHightlight is set, and can show its object
 * for a set time.
 */
using UnityEngine;
using System.Collections;

public class FadeInAndOutAnimation_Tk2dSpriteSelf : MonoBehaviour {
	
	tk2dSprite target;
	Color color;

	private float valueSeconds = 0.1f;
	private float offset = -1;
	public float intensity = 1;
	
	void Start () {
		target = gameObject.GetComponent<tk2dSprite>();
		color = target.color;
	}
	
	// Update is called once per frame
	void Update () {

		if(Constant.startHightlight) {
			color.a += offset * intensity * Time.deltaTime;
			
			if (color.a > 1)
			{
				color.a = 1;
				offset = -1;
			}
			else if (color.a < 0)
			{
				color.a = 0;
				offset = 1;
			}
			
			target.color = color;
		}

		
	}
	
	public void setOrignal() {
		color.a = 1;
	}

	/// <summary>
	/// Resets alpha, activates the object and starts the coroutine, which hides it after value
	/// seconds; for example, 0.5 hides it half a second later.
	/// </summary>
	public void setHightlightedForSeconds(float value) {
		setOrignal();
		valueSeconds = value;
		gameObject.SetActive(true);
		StartCoroutine(setInactive());
	}

	IEnumerator setInactive() {
			yield return new WaitForSeconds(valueSeconds);
			gameObject.SetActive(false);
	}
}
