/*
 * Scene component that owns the background audio and the optional ice lighting. Start plays the
 * scene clip, or a_timemode looping in time mode, and applies GameManager.effSwitch to the lights.
 * changeBossHurryUp saves the current clip and plays the hurry-up clip once, and backSceneMusic
 * plays the saved clip again on loop.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Sence")]
public class Sence : MonoBehaviour {
	public static Sence instance;

	public enum SenceType{
		Jungle=0,
        Snow=1,
		Factory=2,
		HauntedHouse=3,
        Rainbow=4,
	}

    private AudioSource m_audio;
    private AudioClip senceClip;
	public AudioClip a_timemode;

	public AudioClip audio_bosshurryup;
	
	[HideInInspector] public Vector3 senceElement_pos;

    void Awake()
    {
        instance = this;
    }

	/// <summary>
	/// The current clip is saved first so backSceneMusic can return to it. Calling this twice in a
	/// row saves the hurry-up clip itself.
	/// </summary>
	public void changeBossHurryUp(){
		senceClip = m_audio.clip;
		m_audio.clip = audio_bosshurryup;
		m_audio.loop = false;
		m_audio.Play ();
	}
	
	public void backSceneMusic(){
		m_audio.clip = senceClip;
		m_audio.loop = true;
		m_audio.Play ();
	}

	GameObject iceLight;
	Light light;
	void Start () {
		// audio is the legacy shortcut for this object's AudioSource.
		m_audio = audio;
		senceClip = m_audio.clip;
		
		// Both lights are optional. A missing child or object leaves the field null, and
		// setIcePerformanceSwitch then skips it.
		Transform c = gameObject.transform.Find ("lighthouse/light");
		if (c != null) {
			iceLight = c.gameObject;
		}
		
		GameObject clightg = GameObject.Find ("Directional light_ice");
		if (clightg != null) {
			light = clightg.GetComponent<Light> ();
		}
		
		setIcePerformanceSwitch (GameManager.effSwitch);
		
		if(RankData.instance.gamemode==RankData.GameMode.TimeMode){
			m_audio.clip = a_timemode;
			m_audio.loop = true;
		}
		m_audio.Play ();
	}
	
	public void setIcePerformanceSwitch (bool isb) {
		if (iceLight != null) {
			iceLight.SetActive (isb);
		}
		if (light != null) {
			// With effects on, the ice directional light goes to 0; with them off, it is set to
			// 0.1.
			light.intensity = isb ? 0f : 0.1f;
		}
	}

	public void stopSceneMusic(){
		m_audio.Stop ();
	}

	public void pauseSceneMusic(){
		m_audio.Pause ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
