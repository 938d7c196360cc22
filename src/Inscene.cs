/*
 * Public hooks that load the next scene or play attached audio.
 */
using UnityEngine;

public class Inscene : MonoBehaviour {
	void Start () {
	
	}
	
	public void Next()
	{
		Application.LoadLevel(Application.loadedLevel+1);
	}
	public void PlayVoice(){
		audio.Play ();
	}
}
