using UnityEngine;

public class CubeNoise : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	private void OnCollisionEnter()
	{
		// Random.value is in 0..1, so the pitch falls anywhere between 0 and 30.
		GetComponent<AudioSource>().pitch = 30.0f*Random.value;
		GetComponent<AudioSource>().Play();
	}
}
