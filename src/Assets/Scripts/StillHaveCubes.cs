using UnityEngine;

public class StillHaveCubes : MonoBehaviour
{

public float cubeCount;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		// Counts every collider inside this trigger; each exit undoes one enter.
		cubeCount++;
	}

	public virtual void OnTriggerStay (Collider other)
	{
	}

	public virtual void OnTriggerExit (Collider other)
	{
		cubeCount--;
	}
}
