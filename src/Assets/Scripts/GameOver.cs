/*
 * Hides every child Text on Start. On the first frame CubeSpawn reports game over, it shows them
 * and fills the YouSurvived label with the survival time and the count of Cube-tagged objects
 * still in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameOver : MonoBehaviour
{
	private Text label;
	private CubeSpawn global;
	private bool bShown;
	// Use this for initialization
	void Start ()
	{
		label = transform.Find("YouSurvived").GetComponent<Text>();
		global = (CubeSpawn) FindObjectOfType(typeof(CubeSpawn));
		foreach (Transform child in transform) {
			child.GetComponent<Text>().enabled = false;
		}
		bShown = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if(global.IsGameOver() && !bShown) {
			foreach (Transform child in transform) {
				child.GetComponent<Text>().enabled = true;
			}

			TimeSpan t = TimeSpan.FromSeconds(global.GameTime());
			// Formats as m:ss.t, so 75.3 s gives 1:15.3; minutes wrap after 59 because
			// TimeSpan.Minutes excludes hours.
			string answer = string.Format("{0:0}:{1:00}.{2:0}", 
			                              t.Minutes, 
			                              t.Seconds, 
			                              t.Milliseconds / 100);   
			int cubecount = GameObject.FindGameObjectsWithTag("Cube").Length;
			label.text = string.Format("Time Survived: {0}\nMost Cubes: {1}",answer, cubecount);
			bShown = true;
		}
	}
}
