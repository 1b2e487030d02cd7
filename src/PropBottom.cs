/*
 * Scores a point when a Prop or BottomLine enters its trigger, then disables its collider so later
 * contacts don't score again; PlayerParent ends the game when it touches one.
 */
using UnityEngine;

public class PropBottom : MonoBehaviour
{

	void Start () {
	
	}
	
	void Update () 
	{
	
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		Prop prop=collision.gameObject.GetComponent<Prop>();
		if(prop!=null)
		{
			transform.collider2D.enabled=false;
			updateScore();
		}
		BottomLine bLine=collision.gameObject.GetComponent<BottomLine>();
		if(bLine!=null)
		{
			transform.collider2D.enabled=false;
			updateScore();
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
	}
	 void updateScore()
	{
		Constant.score++;
		GameObject.FindGameObjectWithTag("HUD").GetComponent<HUD>().addScore(Constant.score);
	}
}
