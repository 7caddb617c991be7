using UnityEngine;

public class ButtonAudioSource : MonoBehaviour {
	public AudioSource audioSource;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Restarts the assigned source from the beginning; audioSource must be set.
	/// </summary>
	public void PlayButtonClicked(){
		audioSource.Play ();
	}
}
