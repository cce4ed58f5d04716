/*
 * Spawns a Cube at height 15 on Start and then every 2.5 to 3.5 seconds, with no end condition,
 * and destroys whatever enters its trigger.
 */
using UnityEngine;

public class CubeSpawnTwo : MonoBehaviour
{
	private bool gameOver;
	private float gameTime;
	private float timeUntilNextCube;
	private StillHaveCubes plane;
	public float difficulty=0.015f;

	void Start ()
	{
		gameOver = false;
		plane = (StillHaveCubes) FindObjectOfType(typeof(StillHaveCubes));
		gameTime = 0.0f;
		SpawnACube();
		timeUntilNextCube = 5.0f;
	}

	private float timeUntil_difficulty = 0.10f;

	void Update ()
	{
		timeUntilNextCube -= Time.deltaTime;
		if(timeUntilNextCube < 0.0f) {
			SpawnACube ();
			timeUntilNextCube = 2.5f+Random.value;
		}
	}

	void SpawnACube ()
	{
		if(gameOver) return;
		Instantiate(Resources.Load("Cube"),new Vector3(Random.Range(-3.5f,3.5f),15.0f,Random.Range(-3.5f,3.5f)),Quaternion.identity);
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// Objects are removed here rather than returned to drop height as CubeSpawn does, so cubes
		// that fall off do not come back.
		Destroy(other.gameObject);
	}
}
