/*
 * Moves the player each frame using two line probes against the Default layer. One probe on the
 * facing side detects walls and one under the feet detects ground, and together they decide
 * whether to climb, slide sideways or fall. Left and right input only flips isLeft. Touching a
 * PropBottom ends the run: the collider is disabled, the sprite shrinks, a break animation plays,
 * the failure is counted, Constant.gameInPauseState freezes falling props, and the GameOver screen
 * loads after 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

public class PlayerParent : MonoBehaviour
{

	public GamePlayer player;
	public float xOffSet=200f;
	private int DownSpeed=500;
	public SpawnManager spawner;
	public bool isGameStart;
	public float speed;
	public bool isLeft;
	private bool isUP;
	public bool isRelease=true;
	public tk2dSpriteAnimator breakAnimator;
	RaycastHit2D LeftRightTouch;
	RaycastHit2D HaveBottom;
	void Start () 
	{
		breakAnimator.gameObject.SetActive (false);
	}
	
	void Update () 
	{
		if(isGameStart)
		{
			// The side probe is a vertical segment 25 units out on the facing side, running from
			// 25 above centre to 22 below. The bottom probe is a 40-wide horizontal segment 27
			// below centre, the same offset OnTriggerEnter2D uses to snap the player above a
			// BottomLine.
			LeftRightTouch=Physics2D.Linecast(sourcePos(),DestinationPos(), 1 << LayerMask.NameToLayer("Default"));
			HaveBottom= Physics2D.Linecast (BottomSourcePos (), BottomDestinationPos (), 1 << LayerMask.NameToLayer ("Default"));
			if(HaveBottom)
			{
				if(LeftRightTouch)
				{
					isUP=true;
					moveUp();
				}
				else
				{
					isUP=false;
					moveLeftRight();
				}
			}
			else
			{
				// In the air, a wall lets the player climb only while isRelease is false;
				// otherwise it falls. With no wall, a player that climbed last frame takes one
				// sideways step instead of falling, then isUP clears so the next airborne frame
				// falls.
				if(LeftRightTouch)
				{	
					if (!isRelease) {
						isUP = true;
						moveUp();
					} else {
						isUP = false;
						moveBottom();
					}
				}
				else if (isUP == false ) 
				     	moveBottom();
				 else 
				 {
					moveLeftRight ();
					isUP = false;
				 }
					 
			}
		}
	}

	private void moveLeftRight()
	{
		if(isLeft)
		{
			// Past the -xOffSet edge (-200 by default), speed drops to 0 and the player is nudged
			// 1 unit back inward. Since moveUp also uses speed, climbing stops too until speed is
			// assigned again.
			if(transform.position.x<-xOffSet)
			{
				speed=0;
				transform.position=new Vector3(transform.position.x+1f,transform.position.y,transform.position.z);
			}
			transform.Translate(Vector3.left*Time.deltaTime*speed);
		}
		else
		{
			if(transform.position.x>xOffSet)
			{
				speed=0;
				transform.position=new Vector3(transform.position.x-1f,transform.position.y,transform.position.z);
			}
			transform.Translate(Vector3.right*Time.deltaTime*speed);
		}
	}
	private void moveUp()
	{
		transform.Translate(Vector3.up*Time.deltaTime*speed);
	}
	private void moveBottom()
	{
			// Falling uses the fixed DownSpeed of 500 units per second rather than speed, so it
			// still works after speed is zeroed.
			transform.Translate(Vector3.down*Time.deltaTime*DownSpeed);
	}
	private Vector2 sourcePos()
	{
		if(isLeft)
			return new Vector2(transform.position.x-25,transform.position.y+25);
		else
			return new Vector2(transform.position.x+25,transform.position.y+25);
	}
	private Vector2 DestinationPos()
	{
		if(isLeft)
			return new Vector2(transform.position.x-25,transform.position.y-22);
		else
			return new Vector2(transform.position.x+25,transform.position.y-22);
	}
	private Vector2 BottomSourcePos()
	{
			return new Vector2(transform.position.x-20,transform.position.y-27);
	}
	private Vector2 BottomDestinationPos()
	{
			return new Vector2(transform.position.x+20,transform.position.y-27);
	}
	public void moveLeftControl()
	{
		isLeft=true;
	}
	public void moveRightControl()
	{
		isLeft=false;
	}
	private void setFlipPostion()
	{
		if(isLeft)
			GetComponentInChildren<tk2dSprite>().FlipX=true;
		else
			GetComponentInChildren<tk2dSprite>().FlipX=false;
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		BottomLine bLine=collision.gameObject.GetComponent<BottomLine>();
		if(bLine!=null)
		{
			transform.position=new Vector3(transform.position.x,bLine.transform.position.y+27,transform.position.z);
		}
		PropBottom prop= collision.gameObject.GetComponent<PropBottom>();
		if( prop!=null)
		{
			// Disabling the collider keeps this trigger from starting the game-over sequence a
			// second time.
			transform.collider2D.enabled=false;
			isGameStart=false;
			GameOverScreen();
		}

	}
	public void GameOverScreen()
	{
				isGameStart=false;
				StartCoroutine(scaleDown());
				StartCoroutine (showBreakAnimation ());
				StartCoroutine (over());
 
	}
	private IEnumerator over()
	{
		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<SoundManager>().OverSound();
		// Increments the per-session and all-time fail counters by reading the value, adding one
		// and writing it back.
		PreferencesManager.setAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY,PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY)+1);
		PreferencesManager.setAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY,PreferencesManager.getAchievementProgress(Constant.NO_OF_TIMES_LEVEL_FAIL_KEY)+1);
		Constant.gameInPauseState = true;
		spawner.StopAllCoroutines ();

		yield return new WaitForSeconds(0.7f);
         Screens.gotoScreen("GameOver");
		yield return new WaitForSeconds(0);													

	}
	private IEnumerator showBreakAnimation()
	{
		breakAnimator.gameObject.SetActive (true);
		breakAnimator.Play("BreakBallClip");
		yield return new WaitForSeconds(0.4f);
		breakAnimator.gameObject.SetActive (false);
	}
	
	private IEnumerator scaleDown()
	{
		tk2dSprite tk2dSp=gameObject.GetComponentInChildren<tk2dSprite>();
		 // Shrinks y by 0.05 per step, each step waiting at least a frame; from a scale of 1 that
		 // takes about 21 steps and ends just below zero.
		 while(tk2dSp.transform.localScale.y >= 0)
		 {
			Vector3 theScale = tk2dSp.transform.localScale;
		 	theScale.y-= 0.05f;
		 	tk2dSp.transform.localScale = theScale;
			yield return new WaitForSeconds(0.005f);
		 }
		Constant.gameInPauseState=true;
	}
}
