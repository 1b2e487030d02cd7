/*
 * Fades the alpha of this object's TextMesh down and up between 0 and 1 without end, reversing
 * direction at each bound.
 */
using UnityEngine;

public class FadeInAndOutAnimation : MonoBehaviour {
	
	GameObject target;
	TextMesh textMesh;

	Color color;

	private float offset = -1;

	public float intensity = 1;

	void Start () {
		textMesh = gameObject.GetComponent<TextMesh>();
		color = textMesh.color;
	}

	// Update is called once per frame
	void Update () {

		// With intensity 1 a full fade takes one second, and offset starting at -1 makes it fade
		// out first.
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

		textMesh.color = color;
	}
}
