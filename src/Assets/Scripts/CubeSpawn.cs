/*
 * Drops Cube prefabs from height 15, paces the drops by elapsed time and by plane tilt, and ends
 * the round once the plane's trigger counts no cubes after the first second. Its own trigger puts
 * entering objects back at drop height. Other scripts poll IsGameOver and GameTime.
 */
using UnityEngine;

public class CubeSpawn : MonoBehaviour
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
		if(plane.cubeCount== 0 && Time.timeSinceLevelLoad > 1.0f)
			gameOver = true;

		if(gameOver) return;

		gameTime += Time.deltaTime;
		float tilt = 1.0f - Vector3.Dot(plane.transform.up.normalized, Vector3.up);

		timeUntilNextCube -= Time.deltaTime;
		if(timeUntilNextCube < 0.0f) {
			if(Random.value > Mathf.Sqrt(tilt))
				SpawnACube ();
			// A level plane (tilt 0) uses the 0.15 floor, so at 20 s with a middle roll of 1 this
			// gives 50*1*0.15/ln 20 ≈ 2.5 s; any delay over 5 s is replaced by 4.5 to 5.5 s.
			timeUntilNextCube = 50.0f*Random.Range(0.25f,1.75f)*Mathf.Max(Mathf.Sqrt(tilt),0.15f)/Mathf.Log(gameTime);
			Debug.Log (timeUntilNextCube);
			if(timeUntilNextCube > 5.00f) {
				timeUntilNextCube = 4.5f+Random.value;
			}
		}
	}

	void SpawnACube ()
	{
		if(gameOver) return;
		Instantiate(Resources.Load("Cube"),new Vector3(Random.Range(-3.5f,3.5f),15.0f,Random.Range(-3.5f,3.5f)),Quaternion.identity);
	}

	public bool IsGameOver()
	{
		return gameOver;
	}
	public float GameTime()
	{
		return gameTime;
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if(gameOver) return;

		other.transform.position = new Vector3(Random.Range(-4.5f,4.5f),15.0f,Random.Range(-4.5f,4.5f));
		other.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
}
