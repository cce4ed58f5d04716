/*
 * Runs the game's scripts through the stub engine under xUnit and checks what they leave in the
 * scene, one scene per test. Each test starts with Load, which registers the prefab and scene
 * builders again, clears the axes, queues a scene and calls Program.Run, so Program.Physics moves
 * cubes during those frames. Later PlayerLoop.Frame calls advance time by a whole chosen interval
 * in a single frame and skip Program.Physics, so only the scripts act, while Program.Run calls
 * still include it. The helper properties search again on every access because each load replaces
 * the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static GameObject[] Cubes => GameObject.FindGameObjectsWithTag("Cube");
	static CubeSpawn Spawn => FindObjectOfType<CubeSpawn>();
	static Player Player => FindObjectOfType<Player>();
	static Transform Plane => FindObjectOfType<StillHaveCubes>().transform;

	static void Enter(Component trigger, GameObject cube) => trigger.gameObject.SendMessage("OnTriggerEnter", cube.GetComponent<Collider>());

	/// <summary>
	/// Setup runs again because the prefab and builders live in static dictionaries. The axes are
	/// cleared because they outlast a test, while keys need no clearing since each frame clears
	/// them. The default length runs one frame, which builds the scene.
	/// </summary>
	static void Load(int scene, float seconds = Program.Step)
	{
		Program.Setup();
		Input.axes.Clear();
		SceneManager.LoadScene(scene);
		Program.Run(seconds);
	}

	[Theory, InlineData("return"), InlineData("enter")]
	public void ReturnOrEnterStartsTheGame(string key)
	{
		Load(0);
		Input.keys.Add(key);
		// This makes two frames: a scene requested in the first is built at the start of the
		// second.
		Program.Run(0.04f);
		Assert.NotNull(Player);
	}

	[Fact]
	public void OneMusicManagerLivesOnAndPlays()
	{
		Load(0);
		var kept = MusicManager.instance;
		Load(1);
		Assert.Same(kept, FindObjectOfType<MusicManager>());
		new GameObject("Music") { tag = "Music" }.AddComponent<MusicManager>();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Music"));
		MusicManager.instance.Play();
		Assert.True(kept.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TitleCameraTurnsAtSpinSpeed()
	{
		Load(0);
		// The camera has now turned over 0.52 s in all, counting the frame in Load.
		PlayerLoop.Frame(0.5f);
		Assert.Equal(10.4f, FindObjectOfType<SpinCamera>().transform.eulerAngles.y, 3);
	}

	[Fact]
	public void TitleRainsCubesEachAtItsPace()
	{
		Load(0);
		var two = new GameObject("Two").AddComponent<CubeSpawnTwo>();
		PlayerLoop.Frame(5.1f);
		PlayerLoop.Frame(3.6f);
		Assert.Equal(5, Cubes.Length);
		Enter(two, Cubes[0]);
		Enter(FindObjectOfType<DummyCubeSpawn>(), Cubes[0]);
		Assert.Equal(3, Cubes.Length);
	}

	[Fact]
	public void GameDropsCubesAndPutsFallenOnesBack()
	{
		Load(1, 1);
		// Frames called directly skip Program.Physics, so from here cubes move only through the
		// scripts.
		PlayerLoop.Frame(3.9f);
		Assert.Single(Cubes);
		PlayerLoop.Frame(0.2f);
		var cube = Cubes[1];
		cube.GetComponent<Rigidbody>().velocity = Vector3.up;
		Enter(Spawn, cube);
		Assert.Equal(15, cube.transform.position.y);
		Assert.Equal(0, cube.GetComponent<Rigidbody>().velocity.y);
		Plane.up = new Vector3(1, 0, 0);
		PlayerLoop.Frame(10);
		Assert.Equal(2, Cubes.Length);
	}

	[Fact]
	public void GameIsOverOnceNoCubeIsOnThePlaneButNotInTheFirstSecond()
	{
		Load(1);
		PlayerLoop.Frame(0.9f);
		// Five frames through Physics, so a dropped cube lands on the plane and is counted.
		Program.Run(0.1f);
		Assert.Equal(1, Plane.GetComponent<StillHaveCubes>().cubeCount);
		Assert.False(Spawn.IsGameOver());
		// The dot with up is about 0.71, under 0.9, so the next Physics step slides the cube off.
		Plane.up = new Vector3(1, 1, 0);
		Program.Run(Program.Step);
		Assert.True(Spawn.IsGameOver());
		Input.axes["Horizontal"] = 1;
		PlayerLoop.Frame(1);
		Assert.Equal(0, Player.transform.localPosition.x);
		Cubes[0].transform.position = Vector3.zero;
		Enter(Spawn, Cubes[0]);
		Assert.Equal(0, Cubes[0].transform.position.y);
	}

	[Fact]
	public void PlayerWalksAndWeighsThePlaneDown()
	{
		Load(1, 1);
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -1;
		PlayerLoop.Frame(0.1f);
		Input.axes.Clear();
		PlayerLoop.Frame(0.1f);
		var position = Player.transform.localPosition;
		var torque = Plane.GetComponent<Rigidbody>().torque;
		Assert.Equal(new[] { 0.1f, -0.1f, -0.1f, -0.1f }, new[] { position.x, position.z, torque.x, torque.z });
		foreach (var direction in new[] { 1, -1 }) {
			Input.axes["Horizontal"] = Input.axes["Vertical"] = direction;
			PlayerLoop.Frame(2);
			position = Player.transform.localPosition;
			Assert.Equal(new[] { direction * Player.limit, direction * Player.limit }, new[] { position.x, position.z });
		}
	}

	[Theory, InlineData("space"), InlineData("joystick button 0")]
	public void PlayerJumpsOnceAndLandsHard(string key)
	{
		Load(1, 1);
		var cylinder = Player.transform.GetChild(0);
		Input.keys.Add(key);
		PlayerLoop.Frame(0.25f);
		Assert.True(Player.jumpnoise.isPlaying);
		PlayerLoop.Frame(0.25f);
		Assert.Equal(1.6f, cylinder.localPosition.y, 3);
		Player.jumpnoise.isPlaying = false;
		Input.keys.Add(key);
		PlayerLoop.Frame(0.1f);
		Assert.False(Player.jumpnoise.isPlaying);
		Plane.GetComponent<Rigidbody>().force = Vector3.zero;
		PlayerLoop.Frame(0.2f);
		Assert.Equal(-201, Plane.GetComponent<Rigidbody>().force.y, 3);
		Assert.True(Player.transform.GetChild(1).GetComponent<ParticleSystem>().isPlaying && Player.thudnoise.isPlaying);
		PlayerLoop.Frame(0.1f);
		Assert.Equal(0.6f, cylinder.localPosition.y, 3);
	}

	[Fact]
	public void TimerShowsTimeSurvived()
	{
		Load(1, 1);
		// With about a second from Load, this comes to roughly 62.25 s since the load, shown as
		// 1:02.2.
		PlayerLoop.Frame(61.25f);
		Assert.Equal("1:02.2", FindObjectOfType<Timer>().GetComponent<Text>().text);
	}

	[Fact]
	public void GameOverShowsTimeAndCubes()
	{
		Load(1);
		var texts = FindObjectOfType<GameOver>().transform;
		Assert.False(texts.GetChild(0).GetComponent<Text>().enabled);
		PlayerLoop.Frame(1);
		Assert.True(texts.GetChild(0).GetComponent<Text>().enabled);
		Assert.Equal("Time Survived: 0:00.0\nMost Cubes: 1", texts.Find("YouSurvived").GetComponent<Text>().text);
	}

	[Fact]
	public void LandingCubeMakesItsNoiseAtARandomPitch()
	{
		Load(1, 1);
		var noise = Cubes[0].GetComponent<AudioSource>();
		Assert.True(noise.isPlaying);
		Assert.InRange(noise.pitch, 0, 30);
		Assert.NotEqual(1, noise.pitch);
	}
}
