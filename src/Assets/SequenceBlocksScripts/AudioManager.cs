/*
 * Gives game code one place to play sound effects. Static lookups find the scene object named
 * "AudioManager" and cache its component and one of its AudioSources, PlaySound fires clips
 * through that source, and Start applies the saved sound-off setting.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	private static AudioManager sharedInstance = null;
    private static AudioSource sharedAudioSource = null;
    private static AudioSource sharedAudioSourceBackground = null;

	public AudioSource audioSource;

	public AudioClip musicBackground;

    public AudioClip[] collapseLevel1_1;
    public AudioClip[] collapseLevel1_2;
    public AudioClip[] collapseLevel2_1;
    public AudioClip[] collapseLevel2_2;
    public AudioClip[] collapseLevel3_1;
    public AudioClip[] collapseLevel3_2;

    

    public AudioClip bombExploded;
    public AudioClip outOfMove;
    public AudioClip buttonClicked;

    public AudioClip fingerMove;
    public AudioClip drop;
    public AudioClip returned;
    public AudioClip newBlocks;
    public AudioClip gameOver;
    public AudioClip bombOpen;
    public AudioClip newMagicHat;

	/// <summary>
	/// Finds the "AudioManager" object on the first call and caches its component, so that object
	/// must exist in the loaded scene.
	/// </summary>
	public static AudioManager Instance()
	{
		if (sharedInstance == null)
		{
			GameObject gb = GameObject.Find("AudioManager");
			sharedInstance = gb.GetComponent<AudioManager>();
		}

		return sharedInstance;
	}

    /// <summary>
    /// Picks the first AudioSource on that object with playOnAwake turned off. If none qualifies,
    /// the cache stays null and the search runs again on the next call.
    /// </summary>
    public static AudioSource AudioSource()
    {
        if (sharedAudioSource == null)
        {
            GameObject gb = GameObject.Find("AudioManager");
            AudioSource[] arrAudioSource = gb.GetComponents<AudioSource>();
            
            foreach(AudioSource audioSource in arrAudioSource)
            {
                if (!audioSource.playOnAwake)
                {
                    sharedAudioSource = audioSource;
                    break;
                }
            }
        }

        return sharedAudioSource;
    }
    
    public static void PlaySound(AudioClip clip)
    {
        // PlayOneShot lets clips overlap on the same source rather than cutting off the one
        // already playing.
        AudioSource().PlayOneShot(clip);
    }

	// Use this for initialization
	void Start () {
		GameData gd = GameData.getSharedGamedata();
		// AudioListener.volume is global, so this mutes or restores every source in the game, not
		// only this object's.
		if (gd.isSoundOff)
		{
			AudioListener.volume = 0;
		}else
		{
			AudioListener.volume = 1;
		}
	
	}
	
	void Awake() {
		// Keeps the object across scene loads, so the cached static references go on pointing at a
		// live object.
		DontDestroyOnLoad(this);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
