using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static AchievementController;
using static PlayScene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules they rest on: each builds a fresh scene and runs
// frames on the engine stand-in through the real scripts.
public class JobTests {
	/// <summary>
	/// Debug.Log writes to the console, so sounds, screen loads and controller messages all land
	/// here for the asserts.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests() {
		Engine.Reset();
		Constant.score = 0;
		// Engine.Reset does not touch Constant, so its score and flags are cleared here.
		Constant.gameInPauseState = Constant.isPausedVar = Constant.startHightlight = false;
		Console.SetOut(log);
	}

	/// <summary>
	/// Destroyed objects leave Engine.objects at the end of their frame, and a template passed to
	/// Engine.Asset is never in it.
	/// </summary>
	static bool InScene(GameObject o) => Engine.objects.Contains(o);
	static PlayGamesPlatform Platform => (PlayGamesPlatform)Social.Active;
	static float Y(Component c) => c.transform.position.y;

	static void Controller() {
		new GameObject("AchievementController", typeof(AchievementController));
		Engine.Frame(0.02f);
	}

	[Fact]
	public void LaunchStateIsKeptAndZeroesOnlyTheSessionFailCounter() {
		PreferencesManager.setAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY, 3);
		PreferencesManager.setAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY, 7);
		GameObject state = new GameObject("GameState", typeof(GameState)), other = new GameObject("Other");
		Engine.Frame(0.02f);
		// After the first frame has run GameState's Start, loading GameOver marks every root
		// object not kept by DontDestroyOnLoad, and the second frame removes them, so state
		// staying means it was kept.
		Screens.gotoScreen("GameOver");
		Engine.Frame(0.02f);
		Assert.True(InScene(state));
		Assert.False(InScene(other));
		Assert.Equal(0, PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY));
		Assert.Equal(7, PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY));
		Assert.Contains("AdManager", log.ToString());
	}

	[Fact]
	public void AchievementControllerActivatesGooglePlayGamesAndIsKept() {
		Controller();
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Screens.gotoScreen("GameOver");
		Engine.Frame(0.02f);
		Assert.NotNull(GameObject.Find("AchievementController"));
	}

	[Fact]
	public void SignInAuthenticatesAndLoadsTheAchievements() {
		Controller();
		Assert.False(IsLoggedIn());
		SignIn();
		// The stub returns what was reported, so the count logged grows from none to one after a
		// single unlock.
		Assert.Contains("No achievements returned", log.ToString());
		UnlockAchievement(A_FIFTY_SCORE);
		Assert.True(IsLoggedIn());
		Assert.Contains("Got 1 achievement instances", log.ToString());
	}

	[Fact]
	public void UnlockReportsFullProgressOnlyWhenSignedIn() {
		Controller();
		// Before SignIn the stub platform drops reports, so the dictionary stays empty.
		UnlockAchievement(A_FIFTY_SCORE);
		UnlockIncrementalAchievementConsective(A_HUNDRED_SCORE);
		Assert.Empty(Platform.achievements);
		SignIn();
		UnlockAchievement(A_FIFTY_SCORE);
		UnlockIncrementalAchievementConsective(A_HUNDRED_SCORE);
		Assert.Equal(100, Platform.achievements[A_FIFTY_SCORE]);
		Assert.Equal(100, Platform.achievements[A_HUNDRED_SCORE]);
	}

	[Fact]
	public void TieredUnlocksTakeTheReachedTierAndEveryLowerOne() {
		Ladder(UnlockAchievementsForScoreUpdate, new[] { 50, 100, 150, 200, 500 }, A_FIFTY_SCORE, A_HUNDRED_SCORE, A_HUNDRED_FIFTY_SCORE, A_TWOHUNDRED_SCORE, A_FIVEHUNDRED_SCORE);
		Ladder(UnlockAchievementsForSession, new[] { 10, 25, 50 }, A_TEN_TIME_SESSION, A_TWENTY_FIFE_TIME_SESSION, A_FIFTY_TIME_SESSION);
		Ladder(UnlockAchievementsForLevelFail, new[] { 10, 50, 100, 500 }, A_TEN_PLAYER_DESTROY, A_FIFTY_PLAYER_DESTROY, A_HUNDRED_PLAYER_DESTROY, A_FIVE_HUNDRED_PLAYER_DESTROY);
	}

	// Just below each tier, the tiers under it; at the tier, that one too.
	static void Ladder(Action<int> unlock, int[] tiers, params string[] ids) {
		for (int i = 0; i < tiers.Length; i++)
			foreach (int value in new[] { tiers[i] - 1, tiers[i] }) {
				// A fresh platform for every value keeps earlier unlocks out of the count; SignIn
				// authenticates that new one.
				PlayGamesPlatform platform = PlayGamesPlatform.Activate();
				SignIn();
				unlock(value);
				// For tier 100 of the score ladder (i 1), value 99 expects only A_FIFTY_SCORE and
				// value 100 adds A_HUNDRED_SCORE; both sides are sorted because dictionary key
				// order is not fixed.
				Assert.Equal(ids.Take(value < tiers[i] ? i : i + 1).OrderBy(id => id), platform.achievements.Keys.OrderBy(id => id));
			}
	}

	[Fact]
	public void LeaderboardTakesScoresOnlyWhenSignedInAndTheUIsShowWhatWasReported() {
		Controller();
		saveLeaderboard(5);
		SignIn();
		saveLeaderboard(42);
		UnlockAchievement(A_FIFTY_SCORE);
		// Scored before sign-in, 5 is dropped, which leaves 42 as the single entry.
		Assert.Equal(42, Platform.scores.Single().score);
		DisplayLeaderboard();
		DisplayAchievement();
		Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: 42", log.ToString());
		Assert.Contains(A_FIFTY_SCORE + " 100%", log.ToString());
	}

	[Fact]
	public void BallRollsToItsFacingSideOnceTheGameStarts() {
		Stage();
		PlayerParent ball = Ball(0, null);
		Engine.Run(0.2f);
		Assert.Equal(0, ball.transform.position.x);
		ball.isGameStart = true;
		Engine.Run(1);
		// Speed 100 over 50 frames of 0.02 s gives x 100; half a second rolling left takes it back
		// to 50.
		Assert.Equal(100, ball.transform.position.x, 0.01);
		ball.moveLeftControl();
		Engine.Run(0.5f);
		Assert.Equal(50, ball.transform.position.x, 0.01);
		Assert.Equal(-273, Y(ball), 0.01);
	}

	[Fact]
	public void BallStopsPastEitherEdgeAndIsNudgedBack() {
		Stage();
		PlayerParent right = Ball(199, null), left = Ball(-199, null);
		left.moveLeftControl();
		right.isGameStart = left.isGameStart = true;
		Engine.Run(0.2f);
		// One frame at 100 per second moves each ball 2, taking it 1 past x ±200; the asserts
		// expect it back at exactly ±200 with the two speeds summing to zero.
		Assert.Equal(200, right.transform.position.x, 0.01);
		Assert.Equal(-200, left.transform.position.x, 0.01);
		Assert.Equal(0, right.speed + left.speed);
	}

	[Fact]
	public void BallClimbsWhenBlockedAndInTheAirOnlyWhileNotReleased() {
		Stage();
		// The wall's box spans x 27.5 to 82.5 and y -300 to 0, just right of the ball, whose right
		// edge is at 25.
		Box<BoxCollider2D>(Make("Wall", 55, -300), 55, 300, 150);
		PlayerParent ball = Ball(3, null);
		ball.isGameStart = true;
		Engine.Frame(0.02f);
		// The asserted heights fix the steps: up 2 in the first frame, down 10 in the second.
		Assert.Equal(-271, Y(ball), 0.01);
		Engine.Frame(0.02f);
		Assert.Equal(-281, Y(ball), 0.01);
		ball.isRelease = false;
		Engine.Run(0.2f);
		Assert.Equal(-253, Y(ball), 0.01);
	}

	[Fact]
	public void BallFallsWithNothingBelowAndIsSnappedAboveTheBottomLine() {
		Stage();
		PlayerParent ball = Ball(0, null);
		ball.transform.position = new Vector3(0, -200);
		ball.isGameStart = true;
		Engine.Frame(0.02f);
		// A fall of 10 in one 0.02 s frame; with speed 0 the ball then drops straight down until
		// it sits at -273.
		Assert.Equal(-210, Y(ball), 0.01);
		ball.speed = 0;
		Engine.Run(0.5f);
		Assert.Equal(-273, Y(ball), 0.01);
	}

	[Fact]
	public void BlockLandingOnTheBallEndsTheRound() {
		Stage();
		PreferencesManager.setAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY, 4);
		SpawnManager spawner = Spawner();
		spawner.interval = 0.1f;
		PlayerParent ball = Ball(0, spawner);
		ball.isGameStart = true;
		ball.speed = 0;
		Block(0, -150);
		// The block's lower edge falls 6 a frame (300 × 0.02) from -150 to the ball's top at -251,
		// about 17 frames, so the round ends inside these 20.
		Engine.Run(0.4f);
		Assert.False(ball.isGameStart || ball.collider2D.enabled);
		Assert.True(ball.breakAnimator.gameObject.activeSelf);
		Assert.Equal("BreakBallClip", ball.breakAnimator.CurrentClip);
		Assert.Contains("Sound: over", log.ToString());
		Assert.Equal(1, PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY));
		Assert.Equal(5, PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY));
		Assert.True(Constant.gameInPauseState);
		// Counted now, this must still hold 0.5 s later although the spawner drops one every 0.1
		// s: no drop is expected after the round ends.
		int blocks = Engine.objects.Count(o => o.GetComponent<Prop>() != null);
		Engine.Run(0.5f);
		Assert.False(ball.breakAnimator.gameObject.activeSelf);
		Assert.True(ball.GetComponentInChildren<tk2dSprite>().transform.localScale.y < 0);
		Assert.Equal(blocks, Engine.objects.Count(o => o.GetComponent<Prop>() != null));
		Assert.Null(Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void SpawnerDropsClonesFromAboveUntilItsCoroutinesStop() {
		Constant.score = 50;
		SpawnManager spawner = Spawner();
		spawner.interval = 0.5f;
		// Start runs in the first frame, at 0.02 s, and the coroutine wakes at 0.52, the 26th
		// frame; its next wake, 1.02, lies past 0.6, so there is exactly one clone.
		Engine.Run(0.6f);
		Prop block = Engine.objects.Select(o => o.GetComponent<Prop>()).Single(p => p != null);
		// Columns are 55 apart and at most 4 on each side of x 0, so x runs from -220 to 220.
		Assert.Equal(0, block.transform.position.x % 55);
		Assert.InRange(block.transform.position.x, -220, 220);
		Assert.Equal(400, block.speed);
		Assert.Equal("spike-4", block.GetComponent<tk2dSprite>().spriteName);
		// The clone's Prop is its own copy, so setSpeed on it leaves the template at 300.
		Assert.Equal(300, spawner.prop.GetComponent<Prop>().speed);
		spawner.StopAllCoroutines();
		Engine.Run(1);
		Assert.Single(Engine.objects, o => o.GetComponent<Prop>() != null);
	}

	[Fact]
	public void BlockSpriteFollowsTheScoreAndItsSpeedIsCappedAt600() {
		int[] scores = { 0, 1, 20, 21, 60, 61, 100, 101, 140, 141, 180, 181 };
		string[] sprites = { "block", "spikes", "spikes", "spike-4", "spike-4", "spike-3", "spike-3", "spikes-2", "spikes-2", "spikes1", "spikes1", "spikes" };
		for (int i = 0; i < scores.Length; i++) {
			Constant.score = scores[i];
			// Blocks 55 wide and 55 apart only touch, and Overlaps needs strict overlap, so none
			// triggers another.
			Prop block = Block(i * 55, 0);
			Engine.Frame(0.02f);
			Assert.Equal(sprites[i], block.GetComponent<tk2dSprite>().spriteName);
		}
		Prop slow = Block(0, 0), fast = Block(0, 0);
		slow.setSpeed(100);
		fast.setSpeed(151);
		Assert.Equal(500, slow.speed);
		Assert.Equal(600, fast.speed);
	}

	[Fact]
	public void BlocksFallLandOnTheFloorAndStack() {
		Stage();
		Prop first = Block(0, -200), second = Block(0, 0);
		Engine.Frame(0.02f);
		// At 6 a frame the first block covers the 100 down to the floor well within these frames
		// and ends exactly at -300; the second stops on it at -300 + 55 = -245.
		Assert.Equal(-206, Y(first), 0.01);
		Engine.Run(0.4f);
		Assert.Equal(-300, Y(first));
		Assert.Equal(0, first.speed);
		Assert.True(first.touchAnimation.activeSelf && first.touchAnimation.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.Contains("Sound: blockStop", log.ToString());
		Engine.Run(0.3f);
		Assert.False(first.touchAnimation.activeSelf);
		Engine.Run(0.2f);
		Assert.Equal(-245, Y(second));
		Assert.Equal(0, second.speed);
		Assert.True(second.touchAnimation.activeSelf);
		Assert.False(first.touchAnimation.activeSelf);
	}

	[Fact]
	public void BlocksFreezeWhilePausedStopBelowMaxYAndGoBelowMinus500() {
		Prop block = Block(0, -90), sunk = Block(110, -501);
		block.MaxY = -100;
		Constant.isPausedVar = true;
		Engine.Run(0.1f);
		Assert.False(InScene(sunk.gameObject));
		Constant.isPausedVar = false;
		Constant.gameInPauseState = true;
		Engine.Run(0.1f);
		// Neither pause flag lets the block move: after both it is still at -90.
		Assert.Equal(-90, Y(block));
		Constant.gameInPauseState = false;
		Engine.Run(0.2f);
		// Unpaused, it goes -90, -96, -102 and stops at the first position below MaxY -100.
		Assert.Equal(-102, Y(block), 0.01);
		Assert.Equal(0, block.speed);
	}

	[Fact]
	public void EachLandedBlockScoresOnceOnTheHUD() {
		Stage();
		Constant.score = 5;
		Block(0, -200);
		Block(0, 0);
		Engine.Run(1.5f);
		Assert.Equal(7, Constant.score);
		Assert.Equal("7", GameObject.Find("HUD").GetComponent<TextMesh>().text);
	}

	static GameObject[] With3DBoxes(params Type[] kinds) => kinds.Select((kind, i) => Box<BoxCollider>(Make(kind.Name, i * 110, 0, kind), 10, 20).gameObject).ToArray();

	[Fact]
	public void ShotScoresOnABlockOnlyAndLeavesAboveMaxY() {
		Stage();
		Prop block = Block(0, 100);
		block.speed = 0;
		// 2D and 3D boxes never overlap in the stub, so the block also gets a 3D box for the 3D
		// shots to reach.
		Box<BoxCollider>(block.gameObject, 55, 55, 27.5f);
		Box<BoxCollider>(Make("NotABlock", 110, 100), 55, 55, 27.5f);
		GameObject[] shots = With3DBoxes(typeof(Fire), typeof(Fire));
		Constant.gameInPauseState = true;
		Engine.Run(0.1f);
		Assert.Equal(0, Y(shots[0].transform));
		Constant.gameInPauseState = false;
		Engine.Run(0.2f);
		Assert.False(InScene(shots[0]));
		Assert.Equal("1", GameObject.Find("HUD").GetComponent<TextMesh>().text);
		// Reaching 160 after 10 frames means 16 a frame; 0.4 s later the second shot is at 480 and
		// still there, and 0.1 s after that, near 560, it is gone.
		Assert.Equal(160, Y(shots[1].transform), 0.01);
		Engine.Run(0.4f);
		Assert.True(InScene(shots[1]));
		Engine.Run(0.1f);
		Assert.False(InScene(shots[1]));
	}

	[Fact]
	public void FallingThingsMoveDownFreezeWhilePausedAndLeaveTheirRange() {
		GameObject[] things = With3DBoxes(typeof(FireEnemy), typeof(HealthDrop), typeof(Star));
		Constant.gameInPauseState = true;
		Engine.Run(0.1f);
		Assert.All(things, t => Assert.Equal(0, Y(t.transform)));
		Constant.gameInPauseState = false;
		Engine.Run(0.6f);
		// Thirty frames at 16 each bring all three from 0 to -480, and five more frames take them
		// out of the scene.
		Assert.All(things, t => Assert.Equal(-480, Y(t.transform), 0.01));
		Engine.Run(0.1f);
		Assert.DoesNotContain(things, InScene);
	}

	[Fact]
	public void FireEnemyAndHealthDropAreRemovedOnThePlayer() {
		// A 600-wide player box at y -100 lies under all three things, which reach it within 10
		// frames at 16 a frame.
		Box<BoxCollider>(Make("Player", 0, -100, typeof(GamePlayer)), 600, 10);
		GameObject[] things = With3DBoxes(typeof(FireEnemy), typeof(HealthDrop), typeof(Star));
		Engine.Run(0.2f);
		Assert.False(InScene(things[0]) || InScene(things[1]) || things[0].collider.enabled || things[1].collider.enabled);
		Assert.True(InScene(things[2]));
	}

	[Fact]
	public void MovingEnemySweepsAndTiltsBackAndForthAtTheTimeSet() {
		MoveEnmy right = Make("Enemy", 100, 0, typeof(MoveEnmy)).GetComponent<MoveEnmy>(), left = Make("Enemy", -100, 0, typeof(MoveEnmy)).GetComponent<MoveEnmy>();
		right.time = left.time = 1;
		// New behaviours first run in the frame after they are added, so 0.52 s gives the tweens
		// 25 updates, half of time 1: -115 and 400 are midpoints, putting the right enemy's ends
		// at x 100 and -330 and its angles at 0 and 800.
		Engine.Run(0.52f);
		Assert.Equal(-115, right.transform.localPosition.x, 0.01);
		Assert.Equal(400, right.transform.localEulerAngles.z, 0.01);
		Assert.Equal(115, left.transform.localPosition.x, 0.01);
		Assert.Equal(-400, left.transform.localEulerAngles.z, 0.01);
		Engine.Run(0.5f);
		Assert.Equal(-330, right.transform.localPosition.x, 0.01);
		// Time 2 halves each step: 25 frames take the phase from 1 to 1.25, which ping-pong folds
		// to 0.75, so 100 - 430 × 0.75 = -222.5 and 600 degrees; the left enemy, still on time 1,
		// sits at phase 1.5, folded to 0.5, back at 115.
		right.setBarEnemySpeed(right.gameObject, 2);
		Engine.Run(0.5f);
		Assert.Equal(-222.5, right.transform.localPosition.x, 0.01);
		Assert.Equal(600, right.transform.localEulerAngles.z, 0.01);
		Assert.Equal(115, left.transform.localPosition.x, 0.01);
		right.setBarEnemyVisibility(right.gameObject, false);
		Assert.False(right.gameObject.activeSelf);
	}

	[Fact]
	public void FadesTakeAlphaDownAndUpAndSetOrignalResetsIt() {
		TextMesh text = Make("Text", 0, 0, typeof(TextMesh), typeof(FadeInAndOutAnimation)).GetComponent<TextMesh>();
		tk2dSprite sprite = Make("Sprite", 0, 0, typeof(tk2dSprite), typeof(FadeInAndOutAnimation_Tk2dSprite)).GetComponent<tk2dSprite>();
		Engine.Run(0.5f);
		Assert.Equal(0.5, text.color.a, 0.01);
		Assert.Equal(0.5, sprite.color.a, 0.01);
		Engine.Run(0.75f);
		Assert.Equal(0.25, text.color.a, 0.03);
		Assert.Equal(0.25, sprite.color.a, 0.03);
		sprite.GetComponent<FadeInAndOutAnimation_Tk2dSprite>().setOrignal();
		Engine.Frame(0.02f);
		Assert.Equal(1, sprite.color.a);
	}

	[Fact]
	public void HighlightPulsesOnlyWhileFlaggedAndHidesAfterItsSeconds() {
		tk2dSprite sprite = Make("Highlight", 0, 0, typeof(tk2dSprite), typeof(FadeInAndOutAnimation_Tk2dSpriteSelf)).GetComponent<tk2dSprite>();
		Engine.Run(0.2f);
		Assert.Equal(1, sprite.color.a);
		Constant.startHightlight = true;
		Engine.Run(0.5f);
		Assert.Equal(0.5, sprite.color.a, 0.01);
		sprite.GetComponent<FadeInAndOutAnimation_Tk2dSpriteSelf>().setHightlightedForSeconds(0.3f);
		Engine.Frame(0.02f);
		Assert.True(sprite.color.a > 0.95f && sprite.gameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.False(sprite.gameObject.activeSelf);
	}

	[Fact]
	public void BoxTopLogsOnlyWhenTheBallEnters() {
		Box<BoxCollider2D>(Make("BoxTop", 0, 0, typeof(BoxTop)), 55, 10);
		Box<BoxCollider2D>(Make("Other", 0, 0), 10, 10);
		// BoxTop and Other overlap from this frame and both get OnTriggerEnter2D, yet BoxTop logs
		// nothing for a collider that is not the ball.
		Engine.Frame(0.02f);
		Assert.DoesNotContain("BoxTop", log.ToString());
		// Moved before the next frame, the ball is first checked at the origin, where it overlaps
		// BoxTop.
		Ball(0, null).transform.position = Vector3.zero;
		Engine.Frame(0.02f);
		Assert.Contains("OnTriggerEnter2D - BoxTop", log.ToString());
	}
}
