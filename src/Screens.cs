/*
 * Moves to another screen by passing its name to Application.LoadLevel.
 */
using UnityEngine;

public class Screens {

	public static void gotoScreen(string name) {
		Application.LoadLevel(name);
	}
}
