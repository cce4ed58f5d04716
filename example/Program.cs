// Plays Unity's part in one session: scenes, prefab, physics messages, keys and frames.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Length of every frame that Run makes, in seconds; passing it to Run gives exactly one frame.
	/// </summary>
	public const float Step = 0.02f;
	/// <summary>
	/// The scene builders set these and they persist across loads; plane stays null in the title
	/// scene, and Physics uses that to tell the two scenes apart.
	/// </summary>
	static GameObject plane, floor;

	public static void Main()
	{
		Setup();
		// This only queues the scene; the first frame in Run builds it.
		SceneManager.LoadScene(0);
		Run(3);
		Console.WriteLine("The camera turned {0:0} degrees", FindObjectOfType<SpinCamera>().transform.eulerAngles.y);
		Input.keys.Add("return");
		Input.axes["Horizontal"] = 1;
		Run(2);
		Input.axes["Horizontal"] = 0;
		Input.keys.Add("space");
		// Brings the total to about 20 seconds since the last scene load, however long the earlier
		// runs took.
		Run(20 - Time.timeSinceLevelLoad);
		Console.WriteLine("Timer: " + FindObjectOfType<Timer>().GetComponent<Text>().text);
		// Normalised, (1,1,0) gives a dot of about 0.71 with up, which is under the 0.9 in
		// Physics, so cubes on the plane start sliding off.
		plane.transform.up = new Vector3(1, 1, 0);
		while (!FindObjectOfType<CubeSpawn>().IsGameOver())
			Run(Step);
		Run(Step);
		Console.WriteLine(FindObjectOfType<GameOver>().transform.Find("YouSurvived").GetComponent<Text>().text);
	}

	public static void Setup()
	{
		var cube = new GameObject("Cube") { tag = "Cube" }.With<Rigidbody>().With<Collider>().With<AudioSource>().With<CubeNoise>();
		Destroy(cube); // a prefab stays out of the scene
		Resources.prefabs["Cube"] = cube;
		SceneManager.builders[0] = Title;
		SceneManager.builders[1] = Game;
	}

	public static void Run(float seconds)
	{
		// The loop steps a float time, so Run(Step) makes one frame and Run(0) makes none.
		for (float time = 0; time < seconds; time += Step) {
			Physics();
			PlayerLoop.Frame(Step);
		}
	}

	// Cubes land on the plane and slide off into the floor while it leans; in the title they fall into the floor.
	static void Physics()
	{
		foreach (var cube in GameObject.FindGameObjectsWithTag("Cube")) {
			var collider = cube.GetComponent<Collider>();
			var transform = cube.transform;
			// A cube higher than 1 is put on the plane at 0.5 in a single step.
			if (plane != null && transform.localPosition.y > 1) {
				transform.localPosition.y = 0.5f;
				plane.SendMessage("OnTriggerEnter", collider);
				cube.SendMessage("OnCollisionEnter", null);
			}
			// && binds tighter than ||, so in the title every cube falls at once; in the game only
			// a cube still above 0 falls, once the plane's up leans more than about 26 degrees (a
			// dot below 0.9).
			if (plane == null || transform.localPosition.y > 0 && Vector3.Dot(plane.transform.up.normalized, Vector3.up) < 0.9f) {
				// At -1 a fallen cube matches neither test again until a script moves it.
				transform.localPosition.y = -1;
				plane?.SendMessage("OnTriggerExit", collider);
				floor.SendMessage("OnTriggerEnter", collider);
			}
		}
	}

	static void Title()
	{
		new GameObject("Camera").With<SpinCamera>();
		new GameObject("Music").With<AudioSource>().With<MusicManager>();
		plane = null;
		floor = new GameObject("Floor").With<Collider>().With<DummyCubeSpawn>();
	}

	static void Game()
	{
		plane = new GameObject("Plane").With<Rigidbody>().With<Collider>().With<StillHaveCubes>();
		var body = Child(plane, "Player");
		var player = body.AddComponent<Player>();
		player.jumpnoise = body.AddComponent<AudioSource>();
		player.thudnoise = body.AddComponent<AudioSource>();
		// Child order matters: the tests take the cylinder as GetChild(0) and the splash as
		// GetChild(1).
		Child(body, "Cylinder");
		Child(body, "Splash").With<ParticleSystem>();
		floor = new GameObject("Floor").With<Collider>().With<CubeSpawn>();
		new GameObject("Timer").With<Text>().With<Timer>();
		var gameOver = new GameObject("GameOver").With<GameOver>();
		Child(gameOver, "GameOverText").With<Text>();
		Child(gameOver, "YouSurvived").With<Text>();
		new GameObject("Music").With<AudioSource>().With<MusicManager>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject With<T>(this GameObject gameObject) where T : Component, new()
	{
		gameObject.AddComponent<T>();
		return gameObject;
	}
}
