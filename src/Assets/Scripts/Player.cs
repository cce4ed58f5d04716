/*
 * Moves the player over its parent plane from axis input, clamped to ±limit in local x and z. Each
 * physics step it pushes down on the plane's rigidbody at the player's position, so the plane
 * tilts toward the player. Space or joystick button 0 starts a jump animated on the first child;
 * on landing it adds a much larger push and plays the splash on the second child and the thud.
 */
using UnityEngine;


public class Player : MonoBehaviour
{
	public AudioSource jumpnoise;
	public AudioSource thudnoise;
	public float speed=1.0f;
	public float limit=0.48f;
	public float weight=1.0f;
	public float jumpDuration=0.5f;
	public float jumpForce=1.0f;

	private Rigidbody rbPlane;
	private Transform cylinder;
	private ParticleSystem splash;
	private CubeSpawn global;
	private float jumpTime;

	// Use this for initialization
	void Start ()
	{
		rbPlane = transform.parent.gameObject.GetComponent<Rigidbody>();
		cylinder = transform.GetChild (0);
		splash = transform.GetChild (1).GetComponent<ParticleSystem>();
		global = (CubeSpawn) FindObjectOfType(typeof(CubeSpawn));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(global.IsGameOver()) return;

		Vector3 position = transform.localPosition;

		position.x += Input.GetAxis("Horizontal") * speed*Time.deltaTime;
		position.z += Input.GetAxis("Vertical") * speed*Time.deltaTime;
		
		if (position.x >= limit) 
			position.x = limit;
		if (position.z >= limit) 
			position.z = limit;
		if (position.x <= -limit)
			position.x = -limit;
		if (position.z <= -limit)
			position.z = -limit;
		transform.localPosition = position;
		
		if(jumpTime <=0.0f
		  && (Input.GetKeyDown("space")
		    ||Input.GetKeyDown("joystick button 0") )) {
			jumpnoise.Play();
			jumpTime = 1.0f;
		}
	}

	void FixedUpdate ()
	{
		rbPlane.AddForceAtPosition(weight*-transform.up,transform.position);

		Vector3 position = cylinder.localPosition;
		position.y -= 0.6f;
		if(jumpTime > 0.0f) {
			jumpTime -= Time.deltaTime/jumpDuration;
			// jumpTime falls from 1 to 0 over jumpDuration, so this parabola lifts the cylinder
			// from 0 to 1 at the midpoint and back down; jumpTime 0.75 gives 1 - 0.25 = 0.75.
			position.y = 1 - (2.0f * jumpTime - 1) * (2.0f * jumpTime - 1);
			if(jumpTime < 0.0f) {
				rbPlane.AddForceAtPosition(200.0f*jumpForce*weight*-transform.up,transform.position);
				splash.Play ();
				thudnoise.Play ();
			}
		} else {
			jumpTime = 0.0f;
			position.y = 0.0f;
		}
		position.y += 0.6f;
		cylinder.localPosition = position;
	}
}
