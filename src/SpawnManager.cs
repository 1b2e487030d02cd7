using UnityEngine;
using System.Collections;

/// <summary>
/// Drops a clone of the block prefab from its own height every interval seconds, in a random column
/// (55 apart, up to columns on either side of it), until its coroutines are stopped.
/// </summary>
public class SpawnManager : MonoBehaviour {

	public GameObject prop;
	public float interval = 1;
	public int columns = 4;

	void Start () {
		StartCoroutine(spawn());
	}

	IEnumerator spawn() {
		while(true) {
			yield return new WaitForSeconds(interval);
			Vector3 position = new Vector3(transform.position.x + 55 * Random.Range(-columns, columns + 1), transform.position.y, 0);
			GameObject block = Instantiate(prop, position, Quaternion.identity) as GameObject;
			block.GetComponent<Prop>().setSpeed(Constant.score);
		}
	}
}
