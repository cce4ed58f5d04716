/*
 * Shows CubeSpawn's game time on this object's Text each frame as m:ss.t; the value stops changing
 * once CubeSpawn stops counting at game over.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour
{
		private Text label;
		private CubeSpawn global;

		void Start ()
		{
				label = gameObject.GetComponent<Text> ();
				global = (CubeSpawn)FindObjectOfType (typeof(CubeSpawn));
		}

		void Update ()
		{
				TimeSpan t = TimeSpan.FromSeconds (global.GameTime ());
				string answer = string.Format ("{0:0}:{1:00}.{2:0}", 
                          t.Minutes, 
                          t.Seconds, 
                          t.Milliseconds / 100);   
				label.text = answer;
		}
}
