// The start: plays the host's part that Unity plays. It builds the play scene, runs frames until the
// "GameOver" screen is loaded, then reports to Google Play Games as the game-over screen would.
using System;
using System.Linq;
using UnityEngine;

public static class PlayScene {

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, so it takes part from the next
	/// Engine.Frame.
	/// </summary>
	public static GameObject Make(string name, float x, float y, params Type[] components) {
		GameObject go = new GameObject(name, components);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// An offsetY of half the height puts the box's lower edge at the pivot: a 55-high box with
	/// offset 27.5 spans the pivot to pivot + 55.
	/// </summary>
	public static T Box<T>(GameObject go, float width, float height, float offsetY = 0) where T : Box {
		T box = go.AddComponent<T>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(0, offsetY);
		return box;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components) {
		// The parent setter keeps the world position, so the child ends with local position zero
		// and then moves with its parent.
		GameObject child = Make(name, parent.transform.position.x, parent.transform.position.y, components);
		child.transform.parent = parent.transform;
		return child;
	}

	// The HUD, the sound object and the floor at y -300.
	public static void Stage() {
		Make("HUD", 0, 450, typeof(HUD), typeof(TextMesh)).tag = "HUD";
		GameObject sound = new GameObject("Sounds", typeof(SoundManager), typeof(AudioSource));
		sound.tag = "SoundsManager";
		// The stub AudioSource logs these names, as in "Sound: over".
		sound.GetComponent<SoundManager>().overSound = new AudioClip { name = "over" };
		sound.GetComponent<SoundManager>().blockStopSound = new AudioClip { name = "blockStop" };
		// A 600 by 2 box centred at -300 spans x -300 to 300 and y -301 to -299.
		Box<BoxCollider2D>(Make("Floor", 0, -300, typeof(BottomLine)), 600, 2);
	}

	// A block: a 55 x 55 box above its pivot, a touch animation, and its underside at the pivot.
	public static Prop Block(float x, float y) {
		Prop prop = Make("Block", x, y, typeof(Prop), typeof(tk2dSprite)).GetComponent<Prop>();
		Box<BoxCollider2D>(prop.gameObject, 55, 55, 27.5f);
		prop.speed = 300;
		prop.MaxY = -350;
		prop.GetComponent<tk2dSprite>().spriteName = "block";
		prop.touchAnimation = Child(prop.gameObject, "Touch", typeof(tk2dSpriteAnimator));
		Box<BoxCollider2D>(Child(prop.gameObject, "Underside", typeof(PropBottom)), 50, 2);
		return prop;
	}

	// The ball, resting 27 above the floor.
	public static PlayerParent Ball(float x, SpawnManager spawner) {
		// A 44 by 44 box centred at -273 puts the ball's lower edge at -295.
		PlayerParent ball = Make("Ball", x, -273, typeof(PlayerParent)).GetComponent<PlayerParent>();
		Box<BoxCollider2D>(ball.gameObject, 44, 44);
		Child(ball.gameObject, "BallSprite", typeof(tk2dSprite));
		ball.breakAnimator = Child(ball.gameObject, "Break", typeof(tk2dSpriteAnimator)).GetComponent<tk2dSpriteAnimator>();
		ball.speed = 100;
		ball.spawner = spawner;
		return ball;
	}

	public static SpawnManager Spawner() {
		SpawnManager spawner = Make("Spawner", 0, 400, typeof(SpawnManager)).GetComponent<SpawnManager>();
		// Engine.Asset takes this block and its children out of Engine.objects, so it never falls
		// or collides; each drop is an Instantiate copy of it.
		spawner.prop = Block(0, 0).gameObject;
		Engine.Asset(spawner.prop);
		return spawner;
	}

	static void Main() {
		// Their Start runs in the loop's first frame; the tests find Social.Active set to a
		// PlayGamesPlatform after one frame.
		new GameObject("GameState", typeof(GameState));
		new GameObject("AchievementController", typeof(AchievementController));
		Stage();
		PlayerParent ball = Ball(0, Spawner());
		ball.isGameStart = true;
		ball.moveRightControl();
		TextMesh hud = GameObject.Find("HUD").GetComponent<TextMesh>();
		string shown = null;
		// At 0.02 s a frame, the 300 s cap allows at most 15000 frames.
		while (Application.loadedLevelName != "GameOver" && Time.time < 300) {
			Engine.Frame(0.02f);
			// The assignment inside the string updates shown, so a line prints only when the HUD
			// text changes.
			if (hud.text != shown) Console.WriteLine($"{Time.time:0.00}s HUD: {shown = hud.text}; blocks at rest: " + string.Join(" ", Engine.objects.Select(o => o.GetComponent<Prop>()).Where(p => p != null && p.speed == 0).Select(p => p.transform.position)));
		}
		int session = PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY);
		int total = PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY);
		// Reports made before SignIn are not recorded, as the leaderboard test checks, so it comes
		// first.
		AchievementController.SignIn();
		AchievementController.saveLeaderboard(Constant.score);
		AchievementController.UnlockAchievementsForScoreUpdate(Constant.score);
		AchievementController.UnlockAchievementsForSession(session);
		AchievementController.UnlockAchievementsForLevelFail(total);
		AchievementController.DisplayAchievement();
		AchievementController.DisplayLeaderboard();
		Console.WriteLine($"Final score {Constant.score}; fails this session {session}, in all {total}");
	}
}
