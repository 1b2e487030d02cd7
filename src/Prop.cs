/*
 * A falling block that picks its spike sprite from the current score and drops at speed until it
 * passes MaxY or lands on a BottomLine or another block. It plays a short touch animation on first
 * contact. It freezes while Constant.gameInPauseState is set and is destroyed once below y = -500,
 * even while paused.
 */
using UnityEngine;
using System.Collections;

public class Prop : MonoBehaviour {


	public float speed;
	public Color[] COLORS;
	public float MaxY;
	public GameObject touchAnimation; 
	public bool isAnimPlayed;
	private string[] BOXES={"spikes","spikes1","spikes-2","spike-3","spike-4"};
	void Start () 
	{
		touchAnimation.SetActive(false);
		// Thresholds are checked from highest down, so a score of 75 gives "spike-3"; a score of 0
		// or less keeps the sprite set in the editor.
		if(Constant.score > 180)
		{
			transform.GetComponent<tk2dSprite>().SetSprite(BOXES[0]);
		}
		else if(Constant.score > 140)
		{
			transform.GetComponent<tk2dSprite>().SetSprite(BOXES[1]);
		}
		else if(Constant.score > 100)
		{
			transform.GetComponent<tk2dSprite>().SetSprite(BOXES[2]);
		}
		else if(Constant.score > 60)
		{
			transform.GetComponent<tk2dSprite>().SetSprite(BOXES[3]);
		}
		else if(Constant.score > 20)
		{
			transform.GetComponent<tk2dSprite>().SetSprite(BOXES[4]);
		}
		else if(Constant.score > 0)
		{
			transform.GetComponent<tk2dSprite>().SetSprite(BOXES[0]);
		}
	}
	
	void Update () 
	{
		if(!Constant.isPausedVar)
		{
			if(Constant.gameInPauseState)
			{		
				transform.Translate(Vector3.down*Time.deltaTime*0);
			}
			else
			{
				transform.Translate(Vector3.down*Time.deltaTime*speed);
				if(transform.position.y<MaxY)
				{
					speed=0;
				}
			}
		}
		if(transform.position.y<(-500))
		{
			Destroy(gameObject);
		}
	}
	public void setSpeed(int score)
	{
		// Adds twice the score and then caps at 600. Speed 300 with score 100 gives 500, and with
		// score 200 gives 600.
		speed=speed+score*2;
		if(speed>600)
			speed=600;
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		Prop prop=collision.gameObject.GetComponent<Prop>();
		if(prop!=null)
		{
			if(prop.speed!=0)
			{
				// Only a block that is still moving is snapped to rest 55 units above this one.
				prop.gameObject.transform.position=new Vector3(prop.transform.position.x,transform.position.y+55,prop.transform.position.z);
			}
			GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<SoundManager>().BlockStopSound();
			prop.speed=0;
			prop.TouchAnim();
			// Set after TouchAnim because StartCoroutine runs the body up to its first yield
			// immediately; setting the flag first would skip the animation.
			prop.isAnimPlayed=true;
		}
		BottomLine bLine=collision.gameObject.GetComponent<BottomLine>();
		if(bLine!=null)
		{
			speed=0;
			GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<SoundManager>().BlockStopSound();
			transform.position=new Vector3(transform.position.x,bLine.gameObject.transform.position.y,transform.position.z);
			TouchAnim();
			isAnimPlayed=true;
		}

	}
	private void TouchAnim()
	{
		StartCoroutine(playTouchAnimation());
	}
	IEnumerator playTouchAnimation()
	{
		if(!isAnimPlayed)
		{
			touchAnimation.SetActive(true);
			tk2dSpriteAnimator tk2dsa = touchAnimation.GetComponent<tk2dSpriteAnimator>();
			tk2dsa.Play();
			yield return new WaitForSeconds(0.3f);
			touchAnimation.SetActive(false);
			Debug.Log("playTouchAnimation After SetActive (false)");
		}
	}
}
