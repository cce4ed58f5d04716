using UnityEngine;

public class SpinCamera : MonoBehaviour
{
	public float spinspeed=20.0f;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns about the Y axis by spinspeed degrees per second.
		transform.Rotate(0.0f,spinspeed*Time.deltaTime,0.0f);
	}
}
