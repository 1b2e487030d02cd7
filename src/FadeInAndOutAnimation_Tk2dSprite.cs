/*
 * Applies the same alpha ping-pong to a tk2dSprite, caching its color once in Start and writing it
 * back every frame.
 */
using UnityEngine;

public class FadeInAndOutAnimation_Tk2dSprite : MonoBehaviour {
	
	tk2dSprite target;
	Color color;
	
	private float offset = -1;

	public float intensity = 1;
	
	void Start () {
		target = gameObject.GetComponent<tk2dSprite>();
		color = target.color;
	}
	
	// Update is called once per frame
	void Update () {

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

	/// <summary>
	/// Snaps alpha to 1, so whichever way offset points, the next Update fades down from there.
	/// </summary>
	public void setOrignal() {
		color.a = 1;
	}
}
