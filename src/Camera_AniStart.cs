/*
 * Runs an intro sequence. Start pulls the two curtain panels apart, hides two objects, and holds
 * both animators in their stop state. toStart, after a 5 s camera turn timed by state 10, or
 * toFastStart closes the curtains, plays the opening clip and brings in the animated scene. State
 * 0 then waits 3 s, starts both animators and queues a fixed camera path of iTween moves, and
 * state 1 later spawns a box-opening effect. The st field selects the step that each Update runs,
 * and updateAni clears the animators' bool flags once they take effect.
 */
using UnityEngine;

public class Camera_AniStart : MonoBehaviour {

	/// <summary>
	/// m_ani belongs to GameStart and m_ani_scene to the animated scene; both are driven by the
	/// "stop" and "start" bools.
	/// </summary>
	private Animator m_ani;
    private Animator m_ani_scene;
    private Vector3 startPos;

    /// <summary>
    /// Holds GameStart's position as recorded in Start; state 0 moves the object back there.
    /// </summary>
    private Vector3 lastPos;
    private Vector3 lastRot;
    private Vector3 lastCameraRot;

    /// <summary>
    /// Counts down in states 10 and 0 and counts up in state 1.
    /// </summary>
    private float delay;
    public Transform trans_boxopen;

    /// <summary>
    /// -1 is idle after Start, 10 runs toStart's 5 s wait, 0 is the 3 s wait before animating, 1
    /// waits for the box effect, and 2 is finished; 11 does nothing.
    /// </summary>
    private int st;

    private GameObject jiangbei;
    private GameObject xiangzi;

    private GameObject ended;

    public static Camera_AniStart instance;

    public AudioClip a_opening;
    public AudioClip a_mainmenu;
    private AudioSource m_audio;

    private GameObject[] curtains;
    /// <summary>
    /// Holds the curtains' starting positions; Start pushes the panels 450 units apart and both
    /// start methods tween them back here.
    /// </summary>
    private Vector3[] lastCurtainsPos;

    public Transform trans_qiiuboom;

    /// <summary>
    /// Frame counts are divided by this to get seconds, so 80f / fps is about 2.67 s.
    /// </summary>
    private float fps = 30;
	public void Awake()
    {
        instance = this;
    }
	void Start () {

        curtains = new GameObject[2];
        lastCurtainsPos = new Vector3[2];

        for (int i = 0; i < curtains.Length; ++i)
        {
            // GameObject.Find returns null for a missing path, so the transform access throws and
            // Start aborts.
            curtains[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/AniPanel/curtains" + i);
            lastCurtainsPos[i] = curtains[i].transform.localPosition;
        }
        curtains[0].transform.localPosition += new Vector3(0, 450, 0);
        curtains[1].transform.localPosition -= new Vector3(0, 450, 0);

        m_audio = GetComponent<AudioSource>();

        ended = GameObject.Find("UI Root (2D)/Camera/Anchor/AniPanel/end");

        jiangbei = GameObject.Find("动画场景/Dummy01/奖杯");
        jiangbei.SetActive(false);
        xiangzi = GameObject.Find("动画场景/Dummy01/箱子");
        xiangzi.SetActive(false);
        
        m_ani = GameObject.Find("GameStart").GetComponent<Animator>();
        // Stays true until updateAni sees the animator in Base Layer.stop.
        m_ani.SetBool("stop", true);
        lastPos = m_ani.gameObject.transform.position;

        transform.eulerAngles = new Vector3(-16f, 180, 0);
        m_ani_scene = GameObject.Find("动画场景").GetComponent<Animator>();
        m_ani_scene.SetBool("stop", true);
        // The animated scene stays inactive until toFastStart or state 10 enables it.
        m_ani_scene.gameObject.SetActive(false);


        // -1 matches no case, so Update only services the animators until a start method runs.
        st = -1;
	}
    /// <summary>
    /// Slow start: turns the camera and closes the curtains over 5 s, then state 10 does the rest
    /// once the countdown ends.
    /// </summary>
    public void toStart()
    {
        st = 10;
        iTween.rotateTo(gameObject, 5, 0, new Vector3(330, 180, 0));
        delay = 5;

        iTween.moveTo(curtains[0].gameObject, 5, 0, lastCurtainsPos[0]);
        iTween.moveTo(curtains[1].gameObject, 5, 0, lastCurtainsPos[1]);

        Mainmenu.instance.toAniStart();

    }
    /// <summary>
    /// Does at once what state 10 does when its countdown ends, except that the curtains close in 3
    /// s instead of 5.
    /// </summary>
    public void toFastStart()
    {
        iTween.moveTo(curtains[0].gameObject, 3, 0, lastCurtainsPos[0]);
        iTween.moveTo(curtains[1].gameObject, 3, 0, lastCurtainsPos[1]);

        st = 0;
        SceneMainMenu.instacne.toLeave();
        m_ani_scene.gameObject.SetActive(true);
        Mainmenu.instance.toAniStart();

        m_audio.Stop();
        m_audio.loop = false;
        m_audio.PlayOneShot(a_opening);

        st = 0;

        m_ani.SetBool("stop", true);
        // iTween arguments here are duration then delay: the end panel scales up over 1.5 s,
        // starting 19 s later.
        iTween.scaleTo(ended, 1.5f, 19, new Vector3(8605f, 8605f, 0f));


        iTween.rotateTo(gameObject, 3, 0, new Vector3(0, 180f, 0));

        SceneMainMenu.instacne.gameObject.SetActive(false);
        delay = 3;

        Mainmenu.instance.setStartbShow(false);

        Animationscripts.instance.intAni("" + Animationscripts.GameAniRate);
    }
	void Update () {
	    switch(st)
        {
            case 10:
                delay -= Time.deltaTime;

                // Once less than 2 s remain, this branch runs every frame, so toLeave and
                // SetActive repeat until the countdown ends.
                if(delay < 2)
                {
                    SceneMainMenu.instacne.toLeave();
                    m_ani_scene.gameObject.SetActive(true);
                }

                if(delay <= 0)
                {
                    m_audio.Stop();
                    m_audio.loop = false;
                    m_audio.PlayOneShot(a_opening);

                    st = 0;

                    m_ani.SetBool("stop", true);
                    iTween.scaleTo(ended, 1.5f, 19, new Vector3(8605f, 8605f, 0f));


                    iTween.rotateTo(gameObject, 3, 0, new Vector3(0, 180f, 0));

                    SceneMainMenu.instacne.gameObject.SetActive(false);
                    // Sets the 3 s wait that state 0 counts down.
                    delay = 3;

                    Mainmenu.instance.setStartbShow(false);

                    Animationscripts.instance.intAni("" + Animationscripts.GameAniRate);
                }
                    
                break;
            case 11:
                break;
            case 0:
                delay -= Time.deltaTime;

                if(delay <=0)
                {
                    m_ani.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    m_ani.gameObject.transform.position = lastPos;

                    jiangbei.SetActive(true);
                    xiangzi.SetActive(true);

                    //动画开始
                    m_ani.SetBool("start", true);
                    m_ani_scene.SetBool("start", true);



                    // Every camera tween is queued in this one frame and waits out its own delay;
                    // this move lasts 20/30 = 0.67 s and starts after 80/30 = 2.67 s.
                    iTween.moveTo(gameObject, 20f / fps, 80f / fps, new Vector3(-2.04361f, 1.746542f, 22.91551f));
                    iTween.moveTo(gameObject, 20f / fps, 120f / fps, new Vector3(-2.04361f, 1.746542f, 15f));

                    iTween.moveTo(gameObject, 16f / fps, 213f / fps, new Vector3(-2.04361f, 1.746542f, 22.91551f));

                    iTween.rotateTo(gameObject, 17f / fps, 221f / fps, new Vector3(-5, 180f, 0f));

                    iTween.rotateTo(gameObject, 21f / fps, 260f / fps, new Vector3(0, 180f, 0f));
                    iTween.moveTo(gameObject, 47f / fps, 353f / fps, new Vector3(-2.04361f, 1.746542f, 8f));

                    iTween.rotateTo(gameObject, 47f / fps, 353f / fps, new Vector3(-6, 180f, 0f));

                    //面板打开动画
                    iTween.moveTo(gameObject, 10f / fps, 400f / fps, new Vector3(-2.04361f, 1.746542f, 26));
                    iTween.rotateTo(gameObject, 2f / fps, 400f / fps, new Vector3(0, 180f, 0f));

                    iTween.moveTo(gameObject, 8f / fps, 402f / fps, new Vector3(-2.04361f, 6f, 8f));
                    iTween.moveTo(gameObject, 6f / fps, 410f / fps, new Vector3(-2.04361f, 6f, 26));
                    iTween.moveTo(gameObject, 4f / fps, 416f / fps, new Vector3(-2.04361f, 6f, 14f));

                    iTween.moveTo(gameObject, 4f / fps, 420f / fps, new Vector3(-2.04361f, 1.746542f, 26));

                    iTween.moveTo(gameObject, 30f / fps, 490f / fps, new Vector3(-6.509739f, 5.966373f, 15.0f));

                    iTween.rotateTo(gameObject, 30f / fps, 490f / fps, new Vector3(0.000009959461f, 186.1924f, 0.000001080614f));

                    // delay is now zero or slightly negative, so state 1 counts up from about
                    // zero.
                    st = 1;
                }
                break;
            case 1:
                delay += Time.deltaTime;

                // At about 205/30 = 6.83 s into state 1, the box-open prefab spawns once at a
                // fixed world position; st = 2 matches no case, which ends the sequence.
                if(delay >= 205f / fps)
                {                    
                    Transform m_trans =  (Transform)Instantiate(trans_boxopen, new Vector3(-2.097438f, -0.8224442f, -1.780313f), Quaternion.identity);
                    st = 2;
                }
                break;
        }
        // Runs every frame in every state, idle included.
        updateAni(m_ani);
        updateAni(m_ani_scene);
	}
    /// <summary>
    /// Treats "stop" and "start" as one-shot flags: once layer 0 is fully in the state of the same
    /// name and not transitioning, that flag is cleared.
    /// </summary>
    private void updateAni(Animator ani)
    {
        AnimatorStateInfo m_info = ani.GetCurrentAnimatorStateInfo(0);
        if (m_info.nameHash == Animator.StringToHash("Base Layer.stop") && !ani.IsInTransition(0))
        {
            ani.SetBool("stop", false);
        }
        else if (m_info.nameHash == Animator.StringToHash("Base Layer.start") && !ani.IsInTransition(0))
        {
            ani.SetBool("start", false);
        }	

    }
}
