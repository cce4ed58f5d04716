/*
 * Keeps one MusicManager alive across scene loads: the first to wake becomes the shared instance,
 * and later copies destroy their own object. Pressing Return or keypad Enter loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
	private static MusicManager _instance = null;
	public static MusicManager instance{
		get{
			if(_instance == null) {
				_instance = FindObjectOfType<MusicManager>();
				DontDestroyOnLoad (_instance.gameObject);
			}
			return _instance;
		}
	}

	void Awake()
	{
		if(_instance == null ) {
			_instance = this;
			DontDestroyOnLoad(this);
		} else {
			if(this != _instance)
				Destroy (this.gameObject);
		}
	}

	public void Play() {
		GetComponent<AudioSource>().Play();
	}
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown("return") || Input.GetKeyDown("enter"))
		{
			SceneManager.LoadScene(1);
		}
	}
}
