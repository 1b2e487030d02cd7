using UnityEngine;

public class Star : MonoBehaviour
{
	public float speed=800;
	public float MaxY=500;
	void Start () {
	
	}

	/// <summary>
	/// Moves down at speed per second until paused and is destroyed once y is below -MaxY.
	/// </summary>
	void Update () {
		if(Constant.gameInPauseState)
		{			
			transform.Translate(Vector3.up*Time.deltaTime*0);
		}
		else
		{	
			transform.Translate(Vector3.down*Time.deltaTime*speed);
			if(transform.position.y<-MaxY)
			{
				Destroy(gameObject);
			}
		}
	}
	void OnTriggerEnter(Collider collider)
	{
	}
}
