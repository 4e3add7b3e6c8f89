/*
 * Drives one piece on the board of a shooting puzzle: a State field decides whether the piece
 * waits to be fired, flies, wobbles and settles after an impact, slides away or flies off, and
 * nearly every method branches on it. Start caches child objects and materials, so methods that
 * use those caches depend on it having run. Update then polls a chain of per-frame helpers for
 * morphing, U-type rising, bomb fuses, timer-ball lights, shape changes and fades.
 * OnCollisionEnter turns a flying piece's contact with the board into push-and-return moves for
 * nearby pieces, and OnTriggerEnter handles Iron pieces, pickups and clear targets. Board state
 * lives in the shared JellysData, GameManager, RankData and MainCamera instances, which these
 * methods update after each outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("MyGame/Jelly")]
public class Jelly : MonoBehaviour
{
	/// <summary>
	/// Starts at BESHOOT, the only state from which toShoot and toAddForceAtPosition will launch
	/// the piece; both then move it to SHOOTMOVE.
	/// </summary>
	[HideInInspector] public State m_state = State.BESHOOT;
	/// <summary>
	/// Set to "deying" when the piece is recolored while not in flight, and to "isAirBrush" once a
	/// Monitors piece has spawned its airbrushes; an empty tag is what the Monitors star-rate
	/// checks look for.
	/// </summary>
	[HideInInspector] public string specialTags = string.Empty;
	/// <summary>
	/// Set to unit scale when a fired piece comes to rest in OnCollisionEnter.
	/// </summary>
	[HideInInspector] public Vector3 final_scale = new Vector3 ();
	/// <summary>
	/// First waypoint of a morph: upDateMorph glides the piece here in stage 0, then on to
	/// finalstop_pos in stage 1.
	/// </summary>
	[HideInInspector] public Vector3 moveto_pos = new Vector3 ();

	//碰到其他果冻后,最终停止坐标
	[HideInInspector] public Vector3 finalstop_pos = new Vector3 ();
	[HideInInspector] public int jellyGold;
	/// <summary>
	/// Countdown in seconds used by isCanRot; it is reset to 10 each time it runs out.
	/// </summary>
	private float infectionDelay = 10f;
	/// <summary>
	/// The piece a shot struck, possibly replaced by the piece checkShootJellyAroundM_Jelly
	/// returns.
	/// </summary>
	[HideInInspector] public Jelly isStruck_j;
	/// <summary>
	/// Neighbours gathered around finalstop_pos by getAroundJellys. It is created in Start, so
	/// clearStruck and isStruck need Start to have run.
	/// </summary>
	[HideInInspector] public ArrayList  listStruck_j;
	/// <summary>
	/// Reset to null by clearStruck and after each second-ring push; a second-ring neighbour whose
	/// tmp_j is this piece is skipped, and otherwise tmp_j is the origin it is pushed away from.
	/// </summary>
	[HideInInspector] public Jelly tmp_j;
	/// <summary>
	/// When 2 or more, a second-ring neighbour is pushed away from the fired piece instead of from
	/// its tmp_j; reset to 0 together with tmp_j.
	/// </summary>
	[HideInInspector] public int hitcount = 0;
	/// <summary>
	/// Hit budget of an Iron piece: each piece entering its trigger takes 1 or 2 from it, and the
	/// Iron piece is destroyed at 0 or below.
	/// </summary>
	[HideInInspector] public int ironLife;
	[HideInInspector] public float lifeTime;
	Vector3 lastJellyPos;
	[HideInInspector] public int specPower;
	public TYPE_ID m_type;
	//盒子里果冻形态
	public shapeType m_shapeType = shapeType.Normal;
	/// <summary>
	/// -1 means the bubble effect is idle; 0 means it is counting down jellypao_aniTime before it
	/// hides again.
	/// </summary>
	int jellypao_aniSt = -1;
	public GameObject m_jellyshadow;

	/// <summary>
	/// -1 means idle. A Simulation piece sets it to 0 on its first boundary contact, and
	/// updateAfterEjectionTime counts it up.
	/// </summary>
	[HideInInspector] public float afterEjectionTime = -1;

	//某果冻被发射
	//参考系数
	float coefficientx = 0.3f;
	float coefficientz = 0.3f;
	//误差系数
	float coefficientv = 0.0005f;
	/// <summary>
	/// Default flight speed, overwritten by toShoot and toJump before the Shoot coroutine reads it.
	/// </summary>
	float speed = 20;
	
	
	//移动状态 
	bool move = true;
    /// <summary>
    /// Cached "JellyShadow" child, which UpdateShadowPos shows only in the STOP state.
    /// </summary>
    Transform getJellyShadow;
    //物理材质
    private PhysicMaterial m_material;
	/// <summary>
	/// Assigned only by initMonitors, so it stays null for types other than Monitors.
	/// </summary>
	Animator m_ani;
	/// <summary>
	/// Morph stage: 0 heads for moveto_pos, 1 heads for finalstop_pos and then sets STOP.
	/// </summary>
	int morphSt = 0;
	float jellypao_aniTime = 0;
	[HideInInspector] public bool isMountJ = false;
	[HideInInspector]
	public int score;
	//炸弹状态
	bool isBoomBomb = false;
	/// <summary>
	/// Fuse of 0.3 seconds started by toBoomBomb and counted down by updateBomb.
	/// </summary>
	float boomdelay = 0;
	[HideInInspector] public bool isHaveImp;
    /// <summary>
    /// Seven-step squash table used by toBeHitJelly. The x and z values move opposite to y and
    /// close in on 1.0, so the wobble dies out. All four tables are indexed by hitscalex.Length and
    /// must keep the same length.
    /// </summary>
    static float[] hitscalex = { 0.89f, 1.1f, 0.93f, 1.07f, 0.96f, 1.03f,1.0f };
    static float[] hitscaley = { 1.12f, 0.9f, 1.06f, 0.93f, 1.03f, 0.96f,1.0f };
    static float[] hitscalez = { 0.89f, 1.1f, 0.93f, 1.07f, 0.96f, 1.03f, 1.0f };
    /// <summary>
    /// Tilt in degrees for each of the seven wobble steps, swinging between +10 and -10 and ending
    /// at 0.
    /// </summary>
    static float[] hirotx = { 0, 10, 0, -10, 0, 10, 0 };
    private GameObject jellypao_ani;
    private PPBoom jellypao_ani_PPBoom;
    /// <summary>
    /// Counts calls to toTurnstarJelly, not frames or seconds.
    /// </summary>
    private int starTurnDelay=0;
    private GameObject iceComponent1;
    private GameObject iceComponent2;
	private PartnersAni partner;
	/// <summary>
	/// -100 means no shape change is pending, which is what isShapeChangeOver tests; a positive
	/// value is seconds left before updateJellyShapeTypeChange acts.
	/// </summary>
	private float changeShapeTime = 0;
	/// <summary>
	/// 0 reveals the new shape when the timer ends; 1 spawns the burst effects and destroys the
	/// piece.
	/// </summary>
	private int changeShapeSt = 0;
	private GameObject change_shape_obj;
	private GameObject change_shape_black;
	//渐变的时间
	private float jellyMorphTime;
	private GameObject obj_jelly;
	[HideInInspector] public int partnersID = 0;
	[HideInInspector] public int monitorsIndex;
	/// <summary>
	/// Filled with three airbrushes when the timer ball finishes its third light; updateMonitors
	/// watches it until all of them are gone.
	/// </summary>
	private ArrayList airBrushList;
	[HideInInspector] public int starStep = 0;
	private GameObject impfx;
	private MeshRenderer starMr;
	private GameObject obj_uj;
	private Vector3 lastujpos;
	/// <summary>
	/// U-type stage: 0 idle, 1 waiting for the "gophers" child to reach lastujpos, 2 waiting for it
	/// to reach the lowered spot, 3 pulling the spawned piece into place, 4 done. isUj_Uping
	/// reports stages 1 to 3.
	/// </summary>
	private int ujst = 0;
	private TYPE_ID U_jellyDownType;
	private Jelly newUj;
	private float zsAlpha;
	/// <summary>
	/// Fade mode: 0 off, 1 fading zsAlpha toward 0, 2 fading it toward 1.
	/// </summary>
	private int isZsTurn = 0;
	SphereCollider collider_sp;
    [HideInInspector]
    public int iceHitNum;
    private Material m_copyJellyMat;
    private Material m_jellyPaoMat;
    /// <summary>
    /// Counts setMat calls that got past its null checks; from the second one on, an achievement
    /// condition is added.
    /// </summary>
    int beDyeingNum;

    /// <summary>
    /// Velocity snapshot taken every frame while the piece is in SHOOTMOVE.
    /// </summary>
    [HideInInspector] public Vector3 rigidbody_v;
    public void setIronLife(int life)
    {
        ironLife = life;
    }
    /// <summary>
    /// Subtracts the frame time on each call and returns true once every 10 seconds of summed call
    /// time. It only keeps real time if it is called once per frame: with 0.02 s frames, the 500th
    /// call returns true.
    /// </summary>
    public bool isCanRot()
    {
        infectionDelay -= Time.deltaTime;
        if (infectionDelay < 0)
        {
            infectionDelay = 10f;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Arms the fuse once; further calls while armed change nothing, so the star rate is bumped
    /// only once.
    /// </summary>
    public void toBoomBomb()
    {
		if (!isBoomBomb) {
			boomdelay=0.3f;
			isBoomBomb=true;
			RankData.updateC_StarRate(RankData.CommentonStarType.trigger_3,1);
		}
    }

    /// <summary>
    /// Once the fuse passes zero, checkBombHit is called. Nothing here clears isBoomBomb, so the
    /// call repeats on each following Update for as long as this component exists.
    /// </summary>
    private void updateBomb()
    {
        if (isBoomBomb )
        {
            boomdelay -= Time.deltaTime;
            if(boomdelay<0)
            {
                JellysData.instance.checkBombHit(this);
            }
        }
    }
    /// <summary>
    /// Redraws the countdown for toTurnstarJelly; the value it ends with comes from Random.Range(0,
    /// 10), an int from 0 to 9.
    /// </summary>
    private void intStarTurnDelay()
    {
        int a = (int)RankData.instance.m_关卡数[RankData.rank].intervalvalues_min;
        int b = (int)RankData.instance.m_关卡数[RankData.rank].intervalvalues_max;
		starTurnDelay = Random.Range(a, b);
		starTurnDelay = Random.Range(0, 10);
    }
	private int ejectionnum = 0;

    /// <summary>
    /// Counts down one per call and returns false until the count is at or below zero. It then
    /// turns the "star" child by 60 degrees over 0.1 s, draws a new delay and returns true. With a
    /// delay of 2 the calls return false, false, true.
    /// </summary>
    public bool toTurnstarJelly()
    {
        if (starTurnDelay <= 0)
        {
            GameObject so = this.transform.Find("star").gameObject;
            iTween.rotateTo(so, 0.1f, 0,so.transform.localEulerAngles+new Vector3(0, 60f, 0));
            intStarTurnDelay();
            return true;
        }
        else
        {
            starTurnDelay--;
            return false;
        }
    }
    /// <summary>
    /// Shows the bubble effect, restarts its PPBoom and starts a 1 second countdown that
    /// updateJellypao_ani uses to hide it. It needs Start to have found jellypao_ani.
    /// </summary>
    public void toShowJellypao_Ani()
    {
        if (jellypao_ani != null)
        {
            jellypao_ani.SetActive(true);
            jellypao_aniSt = 0;
            jellypao_aniTime = 1;
			jellypao_ani_PPBoom.toReset ();
        }       
    }
    /// <summary>
    /// Hides the bubble effect once its 1 second has run out and goes back to the idle value -1.
    /// </summary>
    private void updateJellypao_ani()
    {
        if(jellypao_ani!=null)
        {
            switch (jellypao_aniSt)
            {

                case 0:
                    {
                        jellypao_aniTime -= Time.deltaTime;
                        if (jellypao_aniTime <= 0)
                        {
                            jellypao_ani.SetActive(false);
                            jellypao_aniSt = -1;                         
                        }
                        break;
                    }

            }
        }
    }

	private void Start ()
	{
		// Created first so that collisions and clearStruck have a list to work on.
		listStruck_j = new ArrayList ();

		if (m_type == TYPE_ID.AirBubbles_空气泡)
		{

		} else if (m_type == TYPE_ID.MagicGrapes_葡萄)
		{

		} else
		{
			// Every type except AirBubbles and MagicGrapes gets a mass of 0.3.
			GetComponent<Rigidbody> ().mass = 0.3f;
		}
        if(m_type==TYPE_ID.Ice_冰块)
        {
            // Both ice pieces are shown unless iceHitNum was already set to 1 before Start, in
            // which case the cracked look from setIceType is kept.
            iceComponent1 = transform.Find("ice/1").gameObject;
            iceComponent2 = transform.Find("ice/2").gameObject;
            if (iceHitNum != 1)
            {
                iceComponent1.SetActive(true);
                iceComponent2.SetActive(true);
            }      
        }
        if(m_type==TYPE_ID.Clearance_桃子)
        {
			isZsTurn = 0;
        }
        // Kept so that toSlide, toSlide2 and the DANFEI switch can put this material back.
        m_material = GetComponent<Collider>().material;

		setImpJelly ();
		collider_sp = GetComponent<SphereCollider>();
		getJellyShadow = transform.Find("JellyShadow");
        if (getJellyShadow != null)
        {
			getJellyShadow.gameObject.SetActive(false);          
        }

		initU_jelly ();

		afterEjectionTime = -1;

		// Clearance_桃子 shows its "key" child, or its "box" child instead when the game is in
		// BossMode.
		if (m_type == TYPE_ID.Clearance_桃子)
		{
			GameObject kGameObject = transform.Find ("key").gameObject;
			kGameObject.SetActive (true);
			GameObject bGameObject = transform.Find ("box").gameObject;
			bGameObject.SetActive (false);

			if (RankData.instance.gamemode == RankData.GameMode.BossMode)
			{
				kGameObject.SetActive (false);
				bGameObject.SetActive (true);

			}
		}

		if (isJelly ())
		{
			// This local shadows the component's transform, which is why the next lines reach the
			// component through base.transform and this.transform.
			Transform transform = base.transform.Find ("jelly_" + getJellyID (m_type));
			change_shape_black = this.transform.Find ("black").gameObject;
			change_shape_black.SetActive (false);
			if (transform != null)
			{
				obj_jelly = transform.gameObject;
				// Shrinks the colour child to 90 percent; toBeHitJelly and toDeyingJelly scale
				// from this same 0.9 base.
				transform.localScale=transform.localScale*0.9f;
			}
			setJellyType (m_type);
			// Fast mode shows shape0 at once and leaves changeShapeTime at the -100 sentinel.
			setJellyShapeType (shapeType.Normal, true);

		}
		Transform transform2 = base.transform.Find("jellypao");
		if (transform2 != null)
		{
		}
		// Here transform is the component's own transform again, since the shadowing local belongs
		// to the block above.
		if (isJelly () || m_type == TYPE_ID.AirBubbles_空气泡)
		{
			jellypao_ani = transform.Find ("jellypaoAni").gameObject;
		} else if (m_type == TYPE_ID.Clearance_柠檬)
		{
			// The bubble effect sits under a different bone for each partner, so partnersID has to
			// be set through setPartners before Start runs. Any other id leaves jellypao_ani null.
			switch (partnersID)
			{
			case 0:
				jellypao_ani = transform.Find ("p_0/Bone33/jellypaoAni").gameObject;
				break;
			case 1:
				jellypao_ani = transform.Find ("p_1/Bone01/jellypaoAni").gameObject;
				break;
			case 2:
				jellypao_ani = transform.Find ("p_2/Bone46/jellypaoAni").gameObject;
				break;
			case 3:
				jellypao_ani = transform.Find ("p_3/Bone58/jellypaoAni").gameObject;
				break;
			}

		}
		if (jellypao_ani != null)
		{
			jellypao_ani_PPBoom = jellypao_ani.GetComponent<PPBoom> ();
			jellypao_ani.SetActive (false);
			jellypao_aniSt = -1;
		}
		specPower = -1;
		// Sets the no-change sentinel for types that skipped setJellyShapeType above.
		changeShapeTime = -100;
		// Caches the animator for Monitors pieces; other types leave m_ani null.
		initMonitors ();

	}

	/// <summary>
	/// Maps a colour to the N of its "jelly_N" child. Any type outside the six listed cases, YELLOW
	/// included, gets 0.
	/// </summary>
	int getJellyID(TYPE_ID type)
	{

		switch (type)
		{
		case TYPE_ID.BLUE:
			return 0;
			
		case TYPE_ID.BROWN:
			return 1;
			
		case TYPE_ID.GREEN:
			return 2;
			
		case TYPE_ID.PURPLE:
			return 3;
			
		case TYPE_ID.RED:
			return 4;
			
		case TYPE_ID.WHITE:
			return 5;
			
		default:
			return 0;
			
			
		}
	}

	/// <summary>
	/// Walks the children jelly_0 to jelly_5, skipping missing ones, and keeps only the one
	/// matching type active.
	/// </summary>
	void setJellyType (TYPE_ID type)
	{
		GameObject[] jellys_go = new GameObject[6];
		for (int i = 0; i < jellys_go.Length; i++)
		{
			if (base.transform.Find ("jelly_" + i) == null)
			{
				continue;
			}
			jellys_go [i] = base.transform.Find ("jelly_" + i).gameObject;
		
			if (i == getJellyID (type))
			{
				jellys_go [i].SetActive (true);
			} else
			{  
				jellys_go [i].SetActive (false);
			}

		}


	}


	/// <summary>
	/// Maps a shape to the N of its "shapeN" child. Pentagon and any other unlisted value get 0,
	/// the Normal shape.
	/// </summary>
	int getShapeID(shapeType s_type)
	{
		
		switch (s_type)
		{
		case shapeType.Normal:
			return 0;
			
		case shapeType.Line0:
			return 1;
			
		case shapeType.Line1:
			return 2;
			
		case shapeType.Line2:
			return 3;
			
		case shapeType.Triangle:
			return 4;
			
		default:
			return 0;
			
			
		}
	}

	/// <summary>
	/// Only pieces with a colour child are affected. All shape0 to shape4 children are hidden
	/// first. Fast mode shows the new shape at once; slow mode spawns the change effect and leaves
	/// the shape hidden until updateJellyShapeTypeChange reveals it 1 second later.
	/// </summary>
	public void setJellyShapeType (shapeType s_type, bool isFastChange)
	{
		if (obj_jelly != null)
		{
			m_shapeType = s_type;
			GameObject[] shape_go = new GameObject[5];
			for (int i = 0; i < shape_go.Length; i++)
			{
				if (obj_jelly.transform.Find ("shape" + i) == null)
				{
					continue;
				}
				shape_go [i] = obj_jelly.transform.Find ("shape" + i).gameObject;
				shape_go [i].SetActive (false);
			}
			//先停止之前的变形
			if (isFastChange)
			{
				changeShapeTime = -100;
				shape_go [getShapeID (s_type)].SetActive (true);
				change_shape_obj = shape_go [getShapeID (s_type)];
			} else
			{
				Instantiate (JellysData.instance.fx_shape_change, obj_jelly.transform.position, Quaternion.identity);
				changeShapeTime = 1f;
				changeShapeSt = 0;
				change_shape_obj = shape_go [getShapeID (s_type)];
			}


		}
	}

	public bool isShapeChangeOver()
	{
		// True only while changeShapeTime holds the -100 sentinel, that is, when no timed change
		// is pending.
		return changeShapeTime == -100;
	}

	/// <summary>
	/// A Normal shape is left alone. Otherwise a burst is scheduled 1 second out: stage 1 of
	/// updateJellyShapeTypeChange spawns effects chosen by specPower and destroys this piece.
	/// </summary>
	public void toJellyShapeBoom ()
	{
		if (m_shapeType == shapeType.Normal)
		{
			
			return;
            
		}
		if (obj_jelly != null)
		{
			changeShapeTime = 1f;
			changeShapeSt = 1;



		}
	}

	/// <summary>
	/// When a "black" child exists, the current shape gets a new material on the Diffuse shader
	/// that carries over only the main texture; its other settings are those of a fresh material.
	/// </summary>
	public void setBlackChange (bool isb)
	{
		if (change_shape_black != null)
		{
			Texture ttt = change_shape_obj.renderer.material.mainTexture;
			change_shape_obj.renderer.material = new Material (Shader.Find ("Diffuse"));
			change_shape_obj.renderer.material.mainTexture = ttt;
		}
	}

	/// <summary>
	/// Does nothing while the sentinel is set or no shape object is known. When the timer reaches
	/// zero it runs the action for the current stage once and then puts the sentinel back.
	/// </summary>
	void updateJellyShapeTypeChange ()
	{
		if (changeShapeTime == -100 || change_shape_obj == null)
		{
			return;
		}
		changeShapeTime -= Time.deltaTime;
		if (changeShapeTime <= 0)
		{
			switch (changeShapeSt)
			{
			case 0:
				{
					change_shape_obj.SetActive (true);
					break;
				}
			case 1:
				{
					// specPower 3 and 4 each spawn one line effect, turned 63 and 117 degrees
					// around y; 5 spawns one unturned line. Any other value spawns only the change
					// effect before the piece is destroyed.
					if (specPower == 3 || specPower == 4)
					{
						Transform xi_line = (Transform)Instantiate (JellysData.instance.fx_shape_line);
						xi_line.position = transform.position + new Vector3 (0f, 0.5f, 0);
						if (specPower == 3)
						{
							xi_line.eulerAngles = new Vector3 (0f, 63f, 0f);

						} else
						{
							xi_line.eulerAngles = new Vector3 (0f, 117f, 0f);
						}
					} else if (specPower == 5)
					{
						Transform xi_line = (Transform)Instantiate (JellysData.instance.fx_shape_line);
						xi_line.position = transform.position + new Vector3 (0f, 0.5f, 0);
						
						xi_line.eulerAngles = Vector3.zero;
					}
					Instantiate (JellysData.instance.fx_shape_change, obj_jelly.transform.position, Quaternion.identity);
					Destroy (this.gameObject);
					break;		
				}
			}
			changeShapeTime = -100;
		}


	}

	/// <summary>
	/// Only for Clearance_柠檬. It keeps child p_&lt;id&gt;, hides the other three and starts its
	/// "still" animation after a random 0 to 2 second offset. An id outside 0 to 3 hides all four
	/// and leaves partner null.
	/// </summary>
	public void setPartners (int id)
	{
		if (m_type==TYPE_ID.Clearance_柠檬)
		{


			GameObject[] p_gos = new GameObject[4];
			for (int i = 0; i < p_gos.Length; i++)
			{
				p_gos [i] = transform.Find ("p_" + i).gameObject;

				if (i == id)
				{				
					partnersID = id;
					partner = p_gos [i].GetComponent<PartnersAni> ();
					partner.toSetAni ("still", Random.Range (0f, 2f), "inpp");
				} else
				{
	
					p_gos [i].SetActive (false);
				}

			}



		}
	}

	/// <summary>
	/// Falls back to Pig when no partner was chosen.
	/// </summary>
	public PartnersAni.Type getPartnerType ()
	{
		if (partner != null)
		{
			return	partner.m_type;
		}
		return PartnersAni.Type.Pig;
	}

	/// <summary>
	/// Only plain colour pieces are recoloured: the matching child is shown at the 0.9 base scale
	/// and m_type is changed. The "deying" tag is set only when the piece is not in flight.
	/// </summary>
	public void toDeyingJelly (TYPE_ID to_type)
	{

		if (isJelly ())
		{
			setJellyType (to_type);
			Transform jjo = base.transform.Find ("jelly_" + getJellyID (to_type));
			if (jjo != null)
			{
				jjo.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
			}
			if (m_state != State.SHOOTMOVE)
			{
				specialTags = "deying";
			}
			m_type = to_type;

		}
	}

	/// <summary>
	/// Queues the seven squash-and-tilt steps as tweens, each time2 long and started asd * time2
	/// after the call. time2 is time / 7, capped at 0.5: with time 0.5 each step takes about 0.071
	/// s and the wobble ends after 0.5 s, and any time of 3.5 or more gives 0.5 s steps.
	/// </summary>
	public void toBeHitJelly (float time)
	{
		if (isJelly () && obj_jelly != null)
		{
			float time2 = 0;
			time2 = time / 7f > 0.5f ? 0.5f : time / 7f;
			for (int asd = 0; asd < hitscalex.Length; asd++)
			{
				iTween.scaleTo (obj_jelly, time2, asd * time2, new Vector3 (0.9f * hitscalex [asd], 0.9f * hitscaley [asd], 0.9f * hitscalez [asd]));
				iTween.rotateTo (obj_jelly, time2, asd * time2, 
				                 new Vector3 (hirotx [asd], obj_jelly.transform.localEulerAngles.y, 
				             obj_jelly.transform.localEulerAngles.z));
			}
		}
	}

	/// <summary>
	/// Clears the "still" and "hit" bools once their states are entered, so they act as one-shot
	/// requests. When the hit clip has played through, "still" is requested again.
	/// </summary>
	void updateJellyAni ()
	{//Base Layer.still
		if (isJelly ()&&m_ani!=null)
		{
			AnimatorStateInfo aa = m_ani.GetCurrentAnimatorStateInfo (0);
			if (aa.nameHash == Animator.StringToHash ("Base Layer.still"))
			{
				if (!m_ani.IsInTransition (0))
				{
					m_ani.SetBool ("still", false);
				}

			}else if(aa.nameHash ==Animator.StringToHash("Base Layer.hit"))
			{
				if (!m_ani.IsInTransition (0))
				{
					m_ani.SetBool ("hit", false);
					if (aa.normalizedTime>=1)
					{
						m_ani.SetBool ("still", true);
					}
				}
			}
		}
	}

	void initMonitors ()
	{
		if (m_type==TYPE_ID.Monitors)
		{
			m_ani =transform.Find ("计时球").GetComponent<Animator> ();
		}
	}

	/// <summary>
	/// Re-runs initMonitors so it also works before Start. The index is stored even when negative,
	/// in which case no light is set; 0 to 2 light the ball in steps and 3 closes it.
	/// </summary>
	public void setMonitorsLights (int index)
	{
		if (m_type==TYPE_ID.Monitors)
		{
			initMonitors ();
			monitorsIndex = index;
			if (monitorsIndex < 0)
			{
				return;
			}
			switch (monitorsIndex)
			{
			case 0:
				m_ani.SetBool ("monitors_0", true);
				break;
			case 1:
				m_ani.SetBool ("monitors_1", true);
				break;
			case 2:
				m_ani.SetBool ("monitors_2", true);
				break;
			case 3:
				m_ani.SetBool ("monitors_close", true);
				break;
			}
		}
	}

	/// <summary>
	/// Moves the lights one step on: -1 or 3 go to 0, and 0, 1 and 2 go up by one. A hit at 2
	/// therefore closes the ball, so the sequence is -1, 0, 1, 2, 3, 0. While the airbrushes are
	/// out (-2), hits are ignored.
	/// </summary>
	public void addMonitorsLights ()
	{
		if (monitorsIndex == -2)
		{


			return;
		}
		if (monitorsIndex == -1 || monitorsIndex == 3)
		{
			setMonitorsLights (0);
			return;
		} else if (monitorsIndex < 3)
		{
			monitorsIndex++;
		} else
		{
			return;
		}
		setMonitorsLights (monitorsIndex);
	}

	//每帧都会检测这个计时球的激活情况
	void updateMonitors ()
	{
		if (m_type==TYPE_ID.Monitors)
		{
			// At -2, any airbrush still alive ends the method early, which also skips the animator
			// flag clearing below. Once every airbrush is destroyed, the ball is closed with index
			// 3.
			if (monitorsIndex == 2)
			{

			} else if (monitorsIndex == -2)
			{

				foreach (Airbrush item in airBrushList)
				{
					if (item != null)
					{
						return;
					}
				}
				setMonitorsLights (3);
			}
			AnimatorStateInfo aa = m_ani.GetCurrentAnimatorStateInfo (0);
			if (aa.nameHash == Animator.StringToHash ("Base Layer.monitors_0"))
			{
				if (!m_ani.IsInTransition (0))
				{
					m_ani.SetBool ("monitors_0", false);

				}
				
			} else if (aa.nameHash == Animator.StringToHash ("Base Layer.monitors_1"))
			{
				if (!m_ani.IsInTransition (0))
				{
					m_ani.SetBool ("monitors_1", false);
					
				}
				
			} else if (aa.nameHash == Animator.StringToHash ("Base Layer.monitors_2"))
			{
				if (!m_ani.IsInTransition (0))
				{
					m_ani.SetBool ("monitors_2", false);
					// When the third-light clip has played through and no hit has moved the index
					// on, three airbrushes are spawned, each with its loop index as a float, and
					// the index becomes -2 so they are watched above.
					if (aa.normalizedTime >= 1)
					{
						if (monitorsIndex == 2)
						{
							specialTags = "isAirBrush";
							this.airBrushList = new ArrayList ();
							for (int i = 0; i < 3; i++)
							{

							this.airBrushList.Add (	JellysData.instance.addAirBrush (this.gameObject, (float)i));
							}
							monitorsIndex = -2;




						}
					}
					
				}
				
			} else if (aa.nameHash == Animator.StringToHash ("Base Layer.monitors_close"))
			{
				if (!m_ani.IsInTransition (0))
				{
					m_ani.SetBool ("monitors_close", false);
					
				}

			}
		}
	
	}

	/// <summary>
	/// Only S-type pieces look up the renderer of the "num" child, and only once.
	/// </summary>
	private void initStarJelly ()
	{
		if (!isS_jelly ())
		{
			return;
		}
		if (starMr == null)
		{
			Transform t1 = transform.Find ("num");
			if (t1 != null)
			{
				starMr = t1.GetComponent<MeshRenderer> ();
			}
		}
	}
	/// <summary>
	/// Both the stored step and the digit texture change only when the "num" renderer was found.
	/// </summary>
	public void updateStarStepNum (int starStep)
	{
		initStarJelly ();
		if (starMr != null)
		{
			this.starStep = starStep;
			starMr.material.mainTexture = JellysData.instance.getStarNumTexture (starStep);

		}
	}

	/// <summary>
	/// Adds to the step only while it is below 5, so a single call from 4 with addnum 2 reaches 6.
	/// It relies on starMr having been found earlier by updateStarStepNum, and refreshes the
	/// texture even when the step is not raised.
	/// </summary>
	public void addStarStepNum (int addnum)
	{
		if (starMr != null)
		{
			if (starStep < 5)
			{
				this.starStep += addnum;
				Instantiate (JellysData.instance.trans_fx_starup, transform.position + new Vector3 (0, 0.5f, 0), Quaternion.identity);
			}

			starMr.material.mainTexture = JellysData.instance.getStarNumTexture (starStep);

		}
		
	}

	/// <summary>
	/// True for the seven plain colour types; every other type, including the M, S and U colour
	/// groups, returns false.
	/// </summary>
	bool isJelly ()
	{
		switch (m_type)
		{
		case TYPE_ID.RED:
			{
				return true;
			}
		case TYPE_ID.BLUE:
			{
				return true;
			}
		case TYPE_ID.YELLOW:
			{
				return true;
			}
		case TYPE_ID.WHITE:
			{
				return true;
			}
		case TYPE_ID.BROWN:
			{
				return true;
			}
		case TYPE_ID.GREEN:
			{
				return true;
			}
		case TYPE_ID.PURPLE:
			{
				return true;
			}
		}
		return false;
		
	}

	public bool isM_Jelly ()
	{
		switch (m_type)
		{
		case TYPE_ID.M_Red:
			{
				return true;
			}
		case TYPE_ID.M_Blue:
			{
				return true;
			}
		case TYPE_ID.M_Yellow:
			{
				return true;
			}
		case TYPE_ID.M_Green:
			{
				return true;
			}
		case TYPE_ID.M_White:
			{
				return true;
			}
		case TYPE_ID.M_Brown:
			{
				return true;
			}
		case TYPE_ID.M_Purple:
			{
				return true;
			}
		}
		return false;
	}

	public bool isboomJelly ()
	{
		switch (m_type)
		{
		case TYPE_ID.Bomb1:
			{
				return true;
			}	
		case TYPE_ID.Bomb2:
			{
				return true;
			}
		case TYPE_ID.Bomb3:
			{
				return true;
			}	
		case TYPE_ID.BombR:
			{
				return true;
			}
		}
		return false;
	}

	public bool isS_jelly ()
	{
		switch (m_type)
		{
		case TYPE_ID.S_Red:
			{
				return true;
			}
		case TYPE_ID.S_Blue:
			{
				return true;
			}
		case TYPE_ID.S_Yellow:
			{
				return true;
			}
		case TYPE_ID.S_Green:
			{
				return true;
			}
		case TYPE_ID.S_White:
			{
				return true;
			}
		case TYPE_ID.S_Brown:
			{
				return true;
			}
		case TYPE_ID.S_Purple:
			{
				return true;
			}
		
		}
		return false;
	}

	/// <summary>
	/// Shows either the "impicon" child or the "jellypao" child, never both. It does this only when
	/// "impicon" exists, and then "jellypao" has to exist as well.
	/// </summary>
	public void setImpJelly ()
	{
		Transform obj = transform.Find ("impicon");
        Transform obj2 = transform.Find("jellypao");
		if (obj != null)
		{
			obj.gameObject.SetActive (isHaveImp? true : false);
            obj2.gameObject.SetActive(isHaveImp ? false : true);
        }
	}

	/// <summary>
	/// lastujpos is the local resting point of the "gophers" child that the up and down tweens are
	/// measured against.
	/// </summary>
	void initU_jelly ()
	{
		if (isU_jelly ())
		{
			obj_uj = transform.Find ("gophers").gameObject;
			lastujpos = new Vector3 (0f, -1.144335f, -0.1200387f);
			ujst = 0;
			
		}
	}

	public bool isU_jelly ()
	{
		switch (m_type)
		{
		case TYPE_ID.U_Red:
			{
				return true;
			}
		case TYPE_ID.U_Blue:
			{
				return true;
			}
		case TYPE_ID.U_Yellow:
			{
				return true;
			}
		case TYPE_ID.U_Green:
			{
				return true;
			}
		case TYPE_ID.U_White:
			{
				return true;
			}
		case TYPE_ID.U_Brown:
			{
				return true;
			}
		case TYPE_ID.U_Purple:
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Freezes physics and tweens the "gophers" child 1 unit below its resting point; stage 2 of
	/// updateU_jelly destroys the piece once it gets there.
	/// </summary>
	void toSildeU_jelly ()
	{
		if (isU_jelly ())
		{
			GetComponent<Rigidbody> ().isKinematic = true;
			GetComponent<Rigidbody> ().useGravity = false;
			iTween.moveTo (obj_uj, 0.5f, 0, lastujpos - new Vector3 (0, 1f, 0));
			ujst = 2;
		}
	}

	public bool isUj_Uping ()
	{
		return ujst > 0 && ujst < 4;
	}

	/// <summary>
	/// Works only from stage 0. It records which type to spawn, tweens the "gophers" child to its
	/// resting point and moves to stage 1.
	/// </summary>
	public void toDownU_jelly (TYPE_ID U_jellyDownType)
	{
		if (isU_jelly ()&&ujst==0)
		{
			this.U_jellyDownType = U_jellyDownType;
			iTween.moveTo (obj_uj, 0.5f, 0, lastujpos);
			ujst = 1;
			RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_2,1);
		}
	}

	/// <summary>
	/// Acts only after stage 4: this piece leaves the board list, same-colour matches are rechecked
	/// around the spawned piece, and sliding is checked.
	/// </summary>
	public void toCheckUjEliminate ()
	{
		if (ujst == 4)
		{
			JellysData.instance.removeListJelly (this);
			JellysData.instance.upDateSameJelly (newUj,false);
			JellysData.instance.checkIsSlide ();

		}
	}

	void updateU_jelly ()
	{
		switch (ujst)
		{
		case 1:
			{
                
                // An exact local position match is needed before the spawned piece appears 1 unit
                // below this one.
                if (obj_uj.transform.localPosition == lastujpos)
				{
					newUj = JellysData.instance.addJellyToScene (U_jellyDownType, transform.position - new Vector3 (0f, 1f, 0f),false);
					ujst = 3;
					
				}
				break;
			}
		case 2:
			{
				// Within 0.1 units of the lowered spot, the death effect plays and both the
				// spawned piece, if any, and this piece are destroyed.
				float dis = Vector3.Distance (obj_uj.transform.localPosition, lastujpos - new Vector3 (0, 1f, 0));
				if (dis < 0.1f)
				{
				JellysData.instance.addU_jellydiefx(this.transform.position);
					if (newUj != null)
					{
						Destroy (newUj.gameObject);
					}
					Destroy (this.gameObject);

				}
				break;
			}
		case 3:
			//所有动作以this为主，而newuj做真切位移
			{
				// Each frame, the spawned piece is pulled toward this piece's x and z at height 0.
				// Within 0.1 units it is swapped for a fresh piece made by the two-argument
				// addJellyToScene, and the stage becomes 4.
				Vector3 ttt = transform.position;
				iTween.moveToUpdate (newUj.gameObject, 0.04f, new Vector3(ttt.x, 0,ttt.z));
				float dis = Vector3.Distance (newUj.transform.position, new Vector3(ttt.x, 0,ttt.z));
				if (dis < 0.1f)
				{
					ujst = 4;
					Destroy (newUj.gameObject);
                    newUj = JellysData.instance.addJellyToScene(U_jellyDownType, new Vector3(ttt.x, 0, ttt.z));
					JellysData.instance.addU_jellydiefx(this.transform.position);
                    
				}
                
				break;
			}
        case 4:
            {
                break;
            }
		}



	}

	//钻石换alpha
	public void zuanshiToAlpha ()
	{
		// Starts the fade by heading toward 0; setZuanshiAlpha acts only on Clearance_桃子.
		isZsTurn = 1;
	}

	/// <summary>
	/// zsAlpha moves at 1 unit per second and flips direction at each end, so one full fade down
	/// and up takes 2 seconds. Mode 0 stops it.
	/// </summary>
	void setZuanshiAlpha ()
	{
		if (m_type!=TYPE_ID.Clearance_桃子||isZsTurn==0)
		{
			return;
		}
		if (isZsTurn == 2)
		{
			zsAlpha = Mathf.MoveTowards (zsAlpha, 1, Time.deltaTime);
			if (zsAlpha == 1)
			{
				isZsTurn = 1;
			}
		} else if (isZsTurn == 1)
		{
			zsAlpha = Mathf.MoveTowards (zsAlpha, 0, Time.deltaTime);
			if (zsAlpha == 0)
			{
				isZsTurn = 2;
				
			}
		} 

	}

	public void setJellyShadowShow(bool isShow)
	{
		// Looks the child up again on each call, so this works before Start has cached it.
		getJellyShadow = transform.Find("JellyShadow");
		if(getJellyShadow!=null)
		{
			getJellyShadow.gameObject.SetActive(isShow);		
		}
	}

	public void setColliderR (float r)
	{
		// Caches the sphere collider on first use so this can run before Start.
		if (collider_sp == null) {
			collider_sp=GetComponent<SphereCollider>();
			}
		collider_sp.radius = r;
	}

	void updateAni ()
	{


	}

    /// <summary>
    /// Can be called before Start. It applies the cracked look when iceHitNum is 1 and changes
    /// nothing for other values.
    /// </summary>
    public void setIceType()
    {
        if(m_type==TYPE_ID.Ice_冰块)
        {

			iceComponent1 = transform.Find("ice/1").gameObject;
			iceComponent2 = transform.Find("ice/2").gameObject;
            if (iceHitNum ==1)
            {
                iceComponent1.SetActive(false);
                iceComponent2.SetActive(true);
            }
            else
            {
                
            }
        }
    }
    public void iceBeHit()
    {
        // Any count other than 1, including the starting 0, is a first hit: it cracks the ice and
        // sets the count to 1. A second hit adds to a lifetime counter saved in PlayerPrefs,
        // updates achievement 36 and sets Crashed. Both paths need the ice pieces cached by Start
        // or setIceType.
        switch(iceHitNum)
        {
            default:
                {
                    Task.updateTaskRate(4,5);
                    iceHitNum = 1;
                    iceComponent1.SetActive(false);
                    iceComponent2.SetActive(true);
                    JellysData.instance.addFX_Ice(transform.position);
                    break;
                }
            case 1:
                {
                    GameManager.hitfrequency_ice++;
                    PlayerPrefs.SetInt("hitfrequency_ice", GameManager.hitfrequency_ice);
                    Achievement.updateAchRate(36, GameManager.hitfrequency_ice);
                    JellysData.instance.addFX_Ice(transform.position);
                    m_state = State.Crashed;
                    break;
                }

        }
    }

    /// <summary>
    /// Gives this instance its own copies of materials, built from the shader and main texture
    /// only, so texture changes do not touch the shared materials. The child to copy is chosen by
    /// exact instance name, clone suffix included; any other name leaves only the "jellypao" copy.
    /// </summary>
    private void initMatJellyMat()
    {
        Transform transform2 = base.transform.Find("jellypao");
        if (transform2 != null)
        {
           m_jellyPaoMat = new Material(transform2.gameObject.renderer.sharedMaterial.shader);
            m_jellyPaoMat.mainTexture = transform2.gameObject.renderer.sharedMaterial.mainTexture;
            MeshRenderer _MeshRenderer10 = transform2.gameObject.GetComponent<MeshRenderer>();
            _MeshRenderer10.material = m_jellyPaoMat; 
        }


        string name = gameObject.name;
        if (name.CompareTo("BlueJelly(Clone)") == 0)
        {
            getJellyMat("blue");
        }
        else if (name.CompareTo("BrownJelly(Clone)") == 0)
        {
            getJellyMat("brown");
        }
        else if (name.CompareTo("GreenJelly(Clone)") == 0)
        {
            getJellyMat("green");
        }
        else if (name.CompareTo("PurpleJelly(Clone)") == 0)
        {
            getJellyMat("purple");
        }
        else if (name.CompareTo("RedJelly(Clone)") == 0)
        {
            getJellyMat("red");
        }
        else if (name.CompareTo("WhiteJelly(Clone)") == 0)
        {
            getJellyMat("white");
        }
        else if (name.CompareTo("YellowJelly(Clone)") == 0)
        {
            getJellyMat("yellow");
        }
        else if (name.CompareTo("Stakes(Clone)") == 0)
        {
            getJellyMat("stakes");
        }
        else if (name.CompareTo("RotJelly(Clone)") == 0)
        {
            getJellyMat("rotjelly");
        }
        else if (name.CompareTo("StarJelly(Clone)") == 0)
        {
            getJellyMat("star");
        }
        else if (name.CompareTo("IceJelly(Clone)") == 0)
        {
            getJellyMat("ice/2");
        }
        else if(name.CompareTo("Clearance_桃子(Clone)")==0)
        {
            getJellyMat("钻石/1");
        }
    }

    private void getJellyMat(string s)
    {
        // Find must succeed here; the path comes from the name checks above.
        GameObject go =transform.Find(s).gameObject;
        m_copyJellyMat = new Material(go.renderer.sharedMaterial.shader);
        m_copyJellyMat.mainTexture =go.renderer.sharedMaterial.mainTexture;
        MeshRenderer _MeshRenderer10 = go.GetComponent<MeshRenderer>();
        _MeshRenderer10.material = m_copyJellyMat; 
    }
	void UpdateShadowPos()
	{
        // The shadow is shown only while the piece is in STOP and hidden in every other state; the
        // checks avoid re-setting it on every call.
        if (getJellyShadow != null)
        {

            switch (m_state)
            {
                case State.STOP:
                    {
                        if (!getJellyShadow.gameObject.active)
                        {
                            getJellyShadow.gameObject.SetActive(true);
                        }
                        break;
                    }
                default:
                    {
                        if (getJellyShadow.gameObject.active)
                        {
                            getJellyShadow.gameObject.SetActive(false);
                        }
                        break;
                    } 
            }
        }

		
	}

    /// <summary>
    /// Works only when the "jelly_/jelly" child exists and a texture is given. m_type changes only
    /// when that child has a MeshRenderer, and the achievement condition is added from the second
    /// counted dye on.
    /// </summary>
    public void setMat(Texture2D changeTexture, TYPE_ID type)
    {
        string path = "jelly_/jelly";
        Transform transform = base.transform.Find(path);
        if (transform == null||changeTexture==null)
        {
            return;
        }
        beDyeingNum++;
        if (beDyeingNum>1)
            {
                Achievement2.addcondition(37, 1, false);
            }
        MeshRenderer _MeshRenderer10 = transform.GetComponent<MeshRenderer>();
        if (_MeshRenderer10 != null)
        {
            _MeshRenderer10.material.mainTexture = changeTexture;
            m_type = type;
        }



        if (m_state != State.SHOOTMOVE)
        {
            specialTags = "deying";
        }
    }
   
	/// <summary>
	/// Applies the vector as an impulse and enters SHOOTMOVE, but only from BESHOOT, so a piece is
	/// launched this way once.
	/// </summary>
	public void toAddForceAtPosition (Vector3 v, ForceMode mode)
	{
		if (m_state == State.BESHOOT)
		{
			GetComponent<Rigidbody> ().AddForce (v, ForceMode.Impulse);
			m_state = State.SHOOTMOVE;
		}
	}

	/// <summary>
	/// Any state but BESHOOT slides: physics is enabled without gravity, the piece is flattened to
	/// a y scale of 0.2, its material is restored and it leaves the board list.
	/// </summary>
	public void toSlide2 ()
	{
		if (m_state == State.BESHOOT)
		{
			return;
		}
		GetComponent<Rigidbody> ().isKinematic = false;
		GetComponent<Rigidbody> ().useGravity = false;
		transform.localScale = new Vector3 (1f, 0.2f, 1f);
		GetComponent<Collider>().material = m_material;
		m_state = State.SLIDE;
		JellysData.instance.removeListJelly (this);
        if (getJellyShadow != null)
        {
            getJellyShadow.gameObject.SetActive(false);
            
            
        }

	}

	/// <summary>
	/// Only a MARKED piece slides here, with gravity on. U-type pieces also start their slide-away
	/// stage.
	/// </summary>
	public void toSlide ()
	{
		if (m_state == State.MARKED)
		{
			GetComponent<Rigidbody> ().isKinematic = false;
			GetComponent<Rigidbody> ().useGravity = true;
			Vector3 MarkedTargetPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 1.0f);
			Vector3 forceApplied = MarkedTargetPosition - transform.position;
			GetComponent<Collider>().material = m_material;
			m_state = State.SLIDE;
            if (getJellyShadow != null)
            {
                getJellyShadow.gameObject.SetActive(false);


            }
			toSildeU_jelly ();
		
		}
	}

	public void H_MoveJelly (float speed)
	{
	
	
		
		// Moves by speed along local z on every call, without frame-time scaling.
		transform.Translate (new Vector3 (0f, 0f, speed));
	
		
	}

    //用发射轨迹的暴飞
    public void toBeZhuangFei()
    {
        // Sends the piece toward a random point within 10 units on x and z at height 0, with speed
        // 15. Its collider is off so it hits nothing, and the Shoot coroutine destroys it on
        // arrival because the state is ZHUANGFEI.
        m_state = State.ZHUANGFEI;
        Vector3 v3 = this.transform.position;
        float rand=Random.Range(-10f, 10f);
        float rand2 = Random.Range(-10f, 10f);
        toJump(new Vector3(             
                           
                           v3.x+rand,
                                           0,
                                           v3.z + rand2), 15f);
        transform.rigidbody.useGravity = false;
        transform.rigidbody.isKinematic = false;
        transform.collider.enabled = false;
    }
	private void Update ()
	{
		if (m_state == State.SHOOTMOVE)
		{
			rigidbody_v = GetComponent<Rigidbody> ().velocity;
            
            
		}
        if(m_state==State.Deform)
        {
        }
        if(m_state==State.ZHUANGFEI)
        {
            // A flung piece that rises above y = 9 is removed.
            if (transform.position.y>9)
            {
                Destroy(this.gameObject);
            }
        }
		if (m_state == State.SHOOTMOVE)
		{
			// A forward-moving shot that passes 80 percent of loseLine switches to DANFEI and gets
			// its material back; with loseLine at 10 this happens beyond z = 8.
			if (transform.rigidbody.velocity.z > 0)
			{
				if (transform.position.z > JellysData.instance.loseLine*0.8f)
				{
					m_state = State.DANFEI;
					GetComponent<Collider>().material = m_material;
				}

			}

		}
		

		if (m_state == State.SLIDE)
		{
			

		} 
		if (m_state == State.DANFEI || m_state == State.SHOOTMOVE || m_state == State.SLIDE)
		{
			if (transform.rigidbody.velocity.z > 0)
			{
			
				// Past loseLine while moving forward, the piece is removed. During a win the bonus
				// is 150 + 50 * winShootNum, so successive pieces score 150, 200, 250 and so on.
				// Collision detection is switched off first because Destroy only takes effect at
				// the end of the frame.
				if (transform.position.z > JellysData.instance.loseLine)
				{
					JellysData.instance.addFX_Eliminate(transform.position);
                    if (GameManager.instance.isWinShootJelly())
                    {
                        int tmpscore = 150 + GameManager.instance.winShootNum * 50;
                        GameManager.instance.addScore(tmpscore);
                        GameUi.instance.toShowScore(this.transform.position, tmpscore);
                        GameManager.instance.winShootNum++;
                    }
					this.GetComponent<Rigidbody>().detectCollisions = false;
					Destroy (this.gameObject);
				}
			}
		}
		// The per-frame helpers run on every frame in every state; each one checks its own
		// conditions.
		turnRun ();
		setZuanshiAlpha ();
		upDateMorph (2f, 1f);
        updateU_jelly();
        updateBomb();
        updateAfterEjectionTime();
        updateMonitors();
        updateJellyAni();
        updateJellypao_ani();
		updateJellyShapeTypeChange ();
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("jelly"))
		{
			Jelly j = other.gameObject.GetComponent<Jelly> ();
			if (m_type == TYPE_ID.Simulation)
			{
				// A Simulation piece reacts only to a Clearance_桃子 while flying: it may start the
				// camera follow and last-shot effect, and it is always destroyed. Every other
				// contact is ignored by the return below.
				if (m_state==State.SHOOTMOVE&&j.m_type==Jelly.TYPE_ID.Clearance_桃子)
				{
					if (!JellysData.instance.isBossRank()&&JellysData.instance.isLastStepModeClear()&&GameManager.instance.m_getShootJelly.m_type!=TYPE_ID.MagicGrapes_葡萄)
					{
					MainCamera.instance.startMove(GameManager.instance.getShootJelly().gameObject);
					GameManager.instance.addLastShootFX();
					}
					Destroy (gameObject);

				}
				return;
				
			}
			if (j.m_type == TYPE_ID.Iron)
			{
				// An Obstacle destroys an Iron piece outright and resets the camera.
				if (m_type == TYPE_ID.Obstacle)
				{
					Destroy (j.gameObject);
                    MainCamera.instance.resCameraNow();
					return;
				}
				//进入铁桶后的反应
				if (isM_Jelly())
				{
					RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_4,1);
				}
				// Damage to the Iron piece: the Dyeing types and AirBubbles take nothing; STAKES,
				// Packaging, Rot, Monitors and U_Red take 2; Thunder takes 1 and triggers its hit
				// check. Every other type takes 2 with the imp and 1 without. With ironLife 3, two
				// plain hits leave 1 and a third destroys it.
				switch (m_type)
				{
				case TYPE_ID.Dyeing_染色红:
					{
						break;	
					}
				case TYPE_ID.Dyeing_染色蓝:
					{
						break;	
					}
				case TYPE_ID.Dyeing_染色黄:
					{
						break;	
					}
				case TYPE_ID.Dyeing_染色白:
					{
						break;	
					}
				case TYPE_ID.Dyeing_染色绿:
					{
						break;	
					}
				case TYPE_ID.Dyeing_染色紫:
					{
						break;	
					}
				case TYPE_ID.Dyeing_染色灰:
					{
						break;	
					}
				case TYPE_ID.AirBubbles_空气泡:
					{
						break;	
					}
                case TYPE_ID.STAKES:
                    {
                        j.ironLife -= 2;
						break;                        
                    }
                case TYPE_ID.Packaging_red:
                case TYPE_ID.Packaging_blue:
                case TYPE_ID.Packaging_yellow:
                case TYPE_ID.Packaging_white:
                case TYPE_ID.Packaging_green:
                case TYPE_ID.Packaging_purple:
                case TYPE_ID.Packaging_brown:
                    {
                        j.ironLife -= 2;
						break;  
                    }
                case TYPE_ID.Rot_腐坏:
                    {
                        j.ironLife -= 2;
                        break;
                    }
				case TYPE_ID.Monitors:
					{
						j.ironLife -= 2;
						if(specialTags.CompareTo(string.Empty)==0)
						{
							RankData.updateC_StarRate(RankData.CommentonStarType.danger,1);
						}
						break;
					}
				case Jelly.TYPE_ID.U_Red:
					{
						j.ironLife -= 2;
						break;
					}
				case TYPE_ID.Thunder:
					{
						j.ironLife--;
						JellysData.instance.checkThunderHit(this);
						break;
					}
				default:
					{
						if (isHaveImp)
						{
							j.ironLife -= 2;
						} else
						{
							j.ironLife--;
						}
						break;
					}
				}
				if (RankData.instance.gamemode==RankData.GameMode.TimeMode)
				{
					GameManager.instance.addScore(100);
				}
				if (j.ironLife <= 0)
				{
					ironLife = 0;
					Destroy (j.gameObject);
                    MainCamera.instance.resCameraNow();
				}
				// An imp piece becomes MARKED, the state toSlide requires.
				if (isHaveImp)
				{
					m_state = State.MARKED;

				} 
				if (m_type == TYPE_ID.Clearance_樱桃)
				{
					JellysData.instance.updateClearance(transform.position);			
				} else if (m_type == TYPE_ID.Clearance_柠檬)
				{
					
				} else
				{
					// A piece that was not in flight leaves a copy that is flung away with
					// toBeZhuangFei; this piece is only removed from the board list.
					if (m_state != State.SHOOTMOVE)
					{
						Jelly toj=JellysData.instance.addJellyToScene (m_type, transform.position,false);
						toj.toBeZhuangFei();
					}
				}
                JellysData.instance.addFX_Eliminate(transform.position);
				JellysData.instance.removeListJelly (this);
				JellysData.instance.checkIsSlide();
				return;
			} else
			{
				// An S-type piece hit by any flying piece that is not a Simulation advances its
				// step, leaves the board list and destroys the flying piece.
				if (isS_jelly() && j.m_type != TYPE_ID.Simulation && j.m_state == State.SHOOTMOVE)
				{
					JellysData.instance.s_jellyToStep(this);
					JellysData.instance.removeListJelly(this);
					Destroy(j.gameObject);
					JellysData.instance.checkIsSlide();
				}
			}
			// Everything below applies only when this piece is the one in flight.
			if (m_state != State.SHOOTMOVE)
			{
				return;
			}
			switch (j.m_type)
			{
			case TYPE_ID.Clearance_樱桃:
				{
					JellysData.instance.updateClearance (j.transform.position);
					JellysData.instance.removeListJelly (j);
					JellysData.instance.checkIsSlide();		
					break;
				}
			case TYPE_ID.Clearance_柠檬:
				{
					JellysData.instance.getR_key (j.transform.position);
					JellysData.instance.toRescuePartner(j.transform.position, j.getPartnerType());
					JellysData.instance.addFX_Eliminate(transform.position);
					JellysData.instance.removeListJelly (j);
					JellysData.instance.checkIsSlide();		
					break;
				}
		
			}

			TYPE_ID[] changeColorJelly =
			{
				
				TYPE_ID.AirBubbles_空气泡,
				TYPE_ID.Gold,
				TYPE_ID.Dyeing_染色红,
				TYPE_ID.Dyeing_染色蓝,
				TYPE_ID.Dyeing_染色黄,
				TYPE_ID.Dyeing_染色绿,
				TYPE_ID.Dyeing_染色白,
				TYPE_ID.Dyeing_染色紫,
				TYPE_ID.Dyeing_染色灰,
				
				
				
				
				
				
			};
			// Each listed pickup spawns its own burst. AirBubbles raise a run count whose third
			// and later hits bump a star rate; Gold raises the per-rank count saved in
			// PlayerPrefs; the Dyeing types recolour through toChangeMat with this piece as the
			// second argument.
			for (int i = 0; i < changeColorJelly.Length; i++)
			{		
				if (j.m_type == changeColorJelly [i])
				{
					Instantiate (JellysData.instance.FindDyeingBoomPrefab (j.m_type),
					             j.transform.position + new Vector3 (0f, 0.5f, 0f), Quaternion.identity);
					if (j.m_type == TYPE_ID.AirBubbles_空气泡)
					{
						RankData.addAirNum++;
						if (RankData.addAirNum >= 3)
						{
							RankData.updateC_StarRate(RankData.CommentonStarType.hit_air,1);
						}
						Task.updateTaskRate(4,1);
						JellysData.instance.removeListJelly (j);
						JellysData.instance.checkIsSlide ();
					} else if (j.m_type == TYPE_ID.Gold)
					{
						GameManager.tookGoldNum[RankData.rank]++;
						GameManager.instance.tookingGold2++;
						PlayerPrefs.SetInt("tookGoldNum"+RankData.rank,GameManager.tookGoldNum[RankData.rank]);
						JellysData.instance.addGoldFX();
						JellysData.instance.removeListJelly (j);
						JellysData.instance.checkIsSlide ();
					} else
					{
						Task.updateTaskRate(4,3);
						JellysData.instance.toChangeMat (j, this);
						JellysData.instance.removeListJelly (j);
						JellysData.instance.checkIsSlide ();
						RankData.updateC_StarRate(RankData.CommentonStarType.trigger_1,1);
					}

				}				
			}

			// A flying grape clears every piece except grapes, Obstacles, Ice, Stars and
			// Clearance_桃子. Targets still waiting in BESHOOT stay in the board list, and the grape
			// destroys itself unless it is itself still in BESHOOT.
			if (m_type == TYPE_ID.MagicGrapes_葡萄)
            {
                if (j.m_type != TYPE_ID.MagicGrapes_葡萄 && j.m_type != TYPE_ID.Obstacle
                    && j.m_type != TYPE_ID.Ice_冰块 && j.m_type!=TYPE_ID.Star_星星
                    && j.m_type != TYPE_ID.Clearance_桃子)
                {
					JellysData.instance.addMagicHitFX(j.transform.position);	
					if (j.m_type == TYPE_ID.Monitors)
					{
						if(j.specialTags.CompareTo(string.Empty)==0)
						{
							RankData.updateC_StarRate(RankData.CommentonStarType.danger,1);
						}
					}
					if (j.isM_Jelly())
					{
						RankData.updateC_StarRate(RankData.CommentonStarType.eliminate_4,1);
					}
                    if (!JellysData.instance.isJellyBox(j))
                    {
                        JellysData.instance.addFX_Eliminate(j.transform.position);
                    }	
					
					if (j.m_type == TYPE_ID.Thunder)
					{
						JellysData.instance.checkThunderHit(j);

					}
					if (j.m_state != State.BESHOOT)
					{
                        JellysData.instance.removeListJelly(j);
					}
                }
                if (m_state != State.BESHOOT)
                {
                    Destroy(this.gameObject);
                }
                JellysData.instance.UpdateJellyList();
                JellysData.instance.checkIsSlide();


            }

			//类人怪的消灭
			if (j.m_type == TYPE_ID.Clearance_桃子 && m_state == State.SHOOTMOVE)
			{
				if (m_type != TYPE_ID.MagicGrapes_葡萄)
				{
					// On a boss rank a Clearance_桃子 target takes the lightning effect and leaves
					// the board list, and the shot is destroyed. Elsewhere clearing it either wins
					// the game, when isClearStepMode is true, or just resets the camera.
					if (JellysData.instance.isBossRank())
					{
						JellysData.instance.addShandianFX(j.transform.position);
						JellysData.instance.removeListJelly (j);


						Destroy(this.gameObject);
						JellysData.instance.checkIsSlide();
					}else 
					{
					JellysData.instance.updateClearance (j.transform.position);
					JellysData.instance.addFX_Eliminate(transform.position);
					if (JellysData.instance.isClearStepMode())
					{
						GameManager.instance.isGameWin = true;
						JellysData.instance.toWinDetonated (j);
						MainCamera.instance.resCamera ();
					} else
					{
                        MainCamera.instance.resCameraNow();
					}
					GameManager.instance.DestroyShootFX();
					JellysData.instance.removeListJelly (j);

					Destroy(this.gameObject);
					JellysData.instance.checkIsSlide();
					}
				}
			}
		}
		
	}
   
	void updateAfterEjectionTime ()
    {
		// Counts up from 0 and, 0.25 seconds after the first boundary contact, sets the "远程弹射"
		// mark once before returning to idle.
		if (afterEjectionTime >= 0)
		{
			afterEjectionTime += Time.deltaTime;
			if (afterEjectionTime >= 0.25f)
			{
				JellysData.instance.set_techniqueShootMark ("远程弹射", transform.position);
				afterEjectionTime = -1;
			}
		}
	}

	/// <summary>
	/// Resets the push bookkeeping on the previous neighbours before the list is emptied, so stale
	/// tmp_j and hitcount values cannot steer the next push.
	/// </summary>
	public void clearStruck ()
	{
		foreach (Jelly item in listStruck_j)
		{
			if (item != null)
			{
				item.tmp_j = null;
				item.hitcount = 0;
			}
		}
		listStruck_j.Clear ();
	}

	/// <summary>
	/// True while any gathered neighbour is still in Morph.
	/// </summary>
	public bool isStruck ()
	{
		foreach (Jelly item in listStruck_j)
		{
			if (item != null)
			{
				if (item.m_state == State.Morph)
				{
					return true;
				}
			}
		}
		return false;
	}
	//碰撞进入触发 
	void OnCollisionEnter (Collision collision)
	{

		// A contact with a "snail" object puts the piece into DANFEI, which the loseLine check in
		// Update also handles.
		if (collision.gameObject.CompareTag ("snail"))
		{
			m_state = State.DANFEI;
		}
		if (collision.gameObject.tag == "bound")
		{
			// A Simulation piece starts the ejection timer only on its first boundary contact and
			// is destroyed on the one named "Upbound". It skips the counting below.
			if (m_type == TYPE_ID.Simulation)
			{
				if (afterEjectionTime == -1)
				{
					afterEjectionTime = 0;
				}
				if (collision.gameObject.name.CompareTo("Upbound") == 0)
				{
					Destroy (this.gameObject);
				}

				return;
			}
			if (m_type != TYPE_ID.Iron)
			{
				// Non-Iron pieces count boundary bounces; the second and every later one sets the
				// "多重弹射" mark.
				ejectionnum++;
				if (ejectionnum >= 2)
				{
					JellysData.instance.set_techniqueShootMark ("多重弹射", transform.position);
				}
			}
			if (m_state == State.SHOOTMOVE)
			{
                if (!GameManager.instance.isGameWin)
                {
				RankData.isShootOff = true;
                 }
			}

		}
		
		if (collision.gameObject.tag == "jelly")
		{
			Jelly ss = collision.gameObject.GetComponent<Jelly> ();
		
			Vector3 pos = new Vector3 ();
			// Every contact with another piece plays the wobble, whatever the state.
			toBeHitJelly (0.5f);
			foreach (ContactPoint contact in collision.contacts)
			{
				pos = contact.point;		
			}
			
			if (m_state == State.SHOOTMOVE)
			{        
				// The hit sound plays once per shot; the shared flag is cleared here.
				if (GameManager.isShootJelly)
				{
				JellysData.instance.playSound (JellysData.instance.a_jellymorph);
                GameManager.isShootJelly = false;
            }
				if (m_type == TYPE_ID.Simulation)
				{			
					Destroy (this.gameObject);
					return;
				}
				// Pinball and Iron contacts do not stop the shot.
				if (ss.m_type == TYPE_ID.Pinball || ss.m_type == TYPE_ID.Iron || m_type == TYPE_ID.Iron)
                {
                
					return;
				}
                // Ice stops any shot that is not a Flame_火焰果: the shot is destroyed and the ice
                // takes a hit.
                if (ss.m_type == TYPE_ID.Ice_冰块 && m_type != TYPE_ID.Flame_火焰果)
                {
                    Destroy(this.gameObject);
                    ss.iceBeHit();
                    MainCamera.instance.resCameraNow();
                    return;
                }
                Jelly mj = JellysData.instance.checkShootJellyAroundM_Jelly(this, ss);
                if (mj!= null)
                {

                    ss = mj;
                }
            
				isStruck_j = ss;
				//移动计算
				finalstop_pos = JellysData.instance.getNearestPoint (transform.position, ss.transform.position);
				// Must run before getAroundJellys refills the list.
				clearStruck ();
				JellysData.instance.getAroundJellys (finalstop_pos, listStruck_j, this);
				ArrayList list = new ArrayList ();
				int i = 0;
				// First ring: each neighbour keeps its own spot as the final stop and bulges out
				// away from the shot by a total of 0.255 units. For a neighbour at x = 1, z = 0
				// and the shot at the origin, dx = 1, dz = 0 and dist = 1, so it moves out to x =
				// 1.255 and back; equal z falls into the else branch and adds 0. Each neighbour
				// starts 0.2 s after the one before.
				foreach (Jelly li in listStruck_j)
				{ 
					i++;            
					//计算向量
					float bx = li.transform.position.x;
					float bz = li.transform.position.z;            
					float cx = transform.position.x;
					float cz = transform.position.z;           
					float dx = Mathf.Abs (bx - cx);
					float dz = Mathf.Abs (bz - cz);
					float dist = Mathf.Sqrt (dx * dx + dz * dz);
				
					//射线检测必须倒挪位置
                    li.finalstop_pos = li.transform.position;
					float mx = 0.85f * coefficientx * dx / dist;
					float mz = 0.85f * coefficientz * dz / dist;
					Vector3 lpos = li.transform.position;
					li.transform.position = new Vector3 (lpos.x, 0, lpos.z);
					if (cx > bx)
					{
                        li.moveto_pos = new Vector3(lpos.x - mx, 0, lpos.z);
					} else
					{
                        li.moveto_pos = new Vector3(lpos.x + mx, 0, lpos.z);
					}
					if (cz > bz)
					{
						
						li.moveto_pos = new Vector3 (li.moveto_pos.x, 0, li.moveto_pos.z - mz);
					} else
					{
                        li.moveto_pos = new Vector3(li.moveto_pos.x, 0, li.moveto_pos.z + mz);
					}


					li.toMorph (i * 0.2f);
					// Collects the second ring around each first-ring neighbour into list.
					JellysData.instance.getAroundJellys (li.finalstop_pos, list, li);
					

				}
				// Second ring: neighbours already tied to this piece are skipped. The rest bulge a
				// total of 0.35 * 0.3 = 0.105 units, away from the shot when hitcount is 2 or more
				// and away from their tmp_j otherwise. Their delays carry on from the first ring's
				// count.
				foreach (Jelly li in list)
				{
					if (li.tmp_j != this)
					{
						i++;
						if (li.hitcount >= 2)
						{
							float bx = li.transform.position.x;
							float bz = li.transform.position.z;            
							float cx = transform.position.x;
							float cz = transform.position.z;           
							float dx = Mathf.Abs (bx - cx);
							float dz = Mathf.Abs (bz - cz);
							float dist = Mathf.Sqrt (dx * dx + dz * dz);
							li.finalstop_pos = li.transform.position;
							float mx = 0.35f * coefficientx * dx / dist;
							float mz = 0.35f * coefficientz * dz / dist;
							Vector3 lpos = li.transform.position;
							li.transform.position = new Vector3 (lpos.x, 0, lpos.z);
							if (cx > bx)
							{
								li.moveto_pos = new Vector3(lpos.x - mx, 0, lpos.z); 
							} else
							{
								li.moveto_pos = new Vector3(lpos.x + mx, 0, lpos.z); 
							}
							if (cz > bz)
							{
								
								li.moveto_pos = new Vector3 (li.moveto_pos.x, 0, li.moveto_pos.z - mz);
							} else
							{
								li.moveto_pos = new Vector3(li.moveto_pos.x, 0, li.moveto_pos.z + mz);
							}
							li.toMorph (i * 0.2f);
						} else
						{
							float bx = li.transform.position.x;
							float bz = li.transform.position.z;            
							float cx = li.tmp_j.transform.position.x;
							float cz = li.tmp_j.transform.position.z;           
							float dx = Mathf.Abs (bx - cx);
							float dz = Mathf.Abs (bz - cz);
							float dist = Mathf.Sqrt (dx * dx + dz * dz);
							li.finalstop_pos = li.transform.position;
							float mx = 0.35f * coefficientx * dx / dist;
							float mz = 0.35f * coefficientz * dz / dist;
							Vector3 lpos = li.transform.position;
							li.transform.position = new Vector3 (lpos.x, 0, lpos.z);
							
							if (cx > bx)
							{
								li.moveto_pos = new Vector3(lpos.x - mx, 0, lpos.z); 
							} else
							{
								li.moveto_pos = new Vector3(lpos.x + mx, 0, lpos.z); 
							}
							if (cz > bz)
							{
								
								li.moveto_pos = new Vector3 (li.moveto_pos.x, 0, li.moveto_pos.z - mz);
							} else
							{
								li.moveto_pos = new Vector3(li.moveto_pos.x, 0, li.moveto_pos.z + mz);
							}
							li.toMorph (i * 0.2f);
					
						
						}
					}
					li.tmp_j = null;
					li.hitcount = 0;
				}
				//stop moving
              
				GetComponent<Rigidbody> ().isKinematic = true;
				// The shot freezes upright. moveto_pos is its current spot, so morph stage 0 ends
				// at once and it glides on to finalstop_pos; toMorph(0) makes its wobble tweens
				// zero-length.
				GetComponent<Rigidbody> ().Sleep ();
				Vector3 ttv = transform.position;
				transform.eulerAngles = new Vector3 (0, 0, 0);

				final_scale = new Vector3 (1f, 1f, 1f);
				moveto_pos = new Vector3 (ttv.x, 0, ttv.z);
				toMorph (0);
			}
		}
		
	}

	void turnRun ()
	{
		// Spins the shot at 4000 degrees per second, only while the camera is in slow motion.
		if (m_state == State.SHOOTMOVE && m_type != TYPE_ID.Simulation && MainCamera.instance.isSlowMove())
		{
			transform.Rotate (new Vector3 (0f, 4000 * Time.deltaTime, 0f));
		}
	}

	//启用变形  
	public void toMorph (float time)
	{
		// Ice and Simulation pieces never morph, and a sliding piece keeps its state; every other
		// piece restarts at morph stage 0 and wobbles. The camera is reset in every case.
		if (m_state != State.SLIDE)
		{
			switch (m_type)
			{
			case TYPE_ID.Ice_冰块:
			case TYPE_ID.Simulation:
				{
					break;
				}
			default:
				{
					morphSt = 0;
					m_state = State.Morph;
					toBeHitJelly (time);    
					break;
				}
			}
		}
        MainCamera.instance.resCameraNow();
	}

	//变形函数
	private void upDateMorph (float movesp, float scalesp)
	{
		// Update calls this with movesp 2, so x and z each move up to 2 units per second on their
		// own. MoveTowards lands exactly on the target, which lets the equality tests end each
		// stage: a 0.255 push takes about 0.13 s out and the same back.
		if (m_state == State.Morph)
		{
			if (morphSt == 0)
			{
				float tx = Mathf.MoveTowards (transform.position.x, moveto_pos.x, movesp * Time.deltaTime);
				float tz = Mathf.MoveTowards (transform.position.z, moveto_pos.z, movesp * Time.deltaTime);
				transform.position = new Vector3 (tx, 0, tz);
				if (transform.position.x == moveto_pos.x)
				{
					if (transform.position.z == moveto_pos.z)
					{
						morphSt = 1;
					
					}
				}
			} else if (morphSt == 1)
			{
				float tx = Mathf.MoveTowards (transform.position.x, finalstop_pos.x, movesp  * Time.deltaTime);
				float tz = Mathf.MoveTowards (transform.position.z, finalstop_pos.z,  movesp  * Time.deltaTime);
				transform.position = new Vector3 (tx, 0, tz);
				if (transform.position.x == finalstop_pos.x)
				{
					if (transform.position.z == finalstop_pos.z)
					{
						m_state = State.STOP;
					}
					
				}
			}
		}
	}

	void OnCollisionExit (Collision collision)
	{

	}



	public void toMoveTarget (Vector3 target, float lifetime)
	{
		// Tweens the whole piece to the target over lifetime seconds.
		iTween.moveTo (gameObject, lifetime, 0, target);
	}

	public void toMoveTargetUpdate (Vector3 target)
	{
		
		// Re-aims a running tween each call, reaching the target in about 0.1 s.
		iTween.moveToUpdate (gameObject, 0.1f, target);
	}


	/// <summary>
	/// Launches only from BESHOOT; the starting distance is stored for the arc in Shoot.
	/// </summary>
	public void toShoot (Vector3 target, float speed)
	{
		if (m_state == State.BESHOOT)
		{
			this.target = target;
			move = true;
			this.speed = speed;
			distanceToTarget = Vector3.Distance (transform.position, target);
			StartCoroutine (Shoot ());
            m_state = State.SHOOTMOVE;
		}
	}
	/// <summary>
	/// Like toShoot but with no state check and no state change, so it can reuse the arc from any
	/// state, as toBeZhuangFei does.
	/// </summary>
	public void toJump (Vector3 target, float speed)
	{
		this.target = target;
		move = true;
		this.speed = speed;
		distanceToTarget = Vector3.Distance (transform.position, target);
		StartCoroutine (Shoot ());

	}

	public bool isJump ()
	{
		// Stays true until the Shoot coroutine arrives within 0.15 units.
		return move;
	}


	private Vector3 target;
	private float distanceToTarget;

	private IEnumerator Shoot ()
	{
		while (move)
		{
			// 炮弹抛物线
			Vector3 targetPos = target;
			
			transform.LookAt (targetPos);
			
			// Pitches the piece up by 65 degrees times the remaining fraction of the trip: with 10
			// units at launch and 5 left it points 32.5 degrees up, and at the target it is level,
			// which traces an arc.
			float angle = Mathf.Min (1.0f, Vector3.Distance (transform.position, targetPos) / distanceToTarget) * 65.0f;
			
			transform.rotation = transform.rotation * Quaternion.Euler (Mathf.Clamp (-angle, -65.0f, 65.0f), 0.0f, 0.0f);
			
			float currentDist = Vector3.Distance (transform.position, target);
			
			// On arrival the loop ends after this frame; pieces in flight or flung are destroyed
			// and leaveClouds is called.
			if (currentDist < 0.15f)
			{
				move = false;
				if (m_state == State.SHOOTMOVE || m_state == State.ZHUANGFEI)
				{
					JellysData.instance.leaveClouds();
					Destroy (gameObject);
				}
			}
			//移动炮弹 
			transform.Translate (Vector3.forward * Mathf.Min (speed * Time.deltaTime, currentDist));
			// The step is capped at the remaining distance so the piece never overshoots.
			yield return null;
		}
	}

    /// <summary>
    /// Unity stores enum fields by their integer value, so adding or reordering entries changes
    /// values already set in scenes.
    /// </summary>
    public enum State
    {
        STOP,
        SHOOTMOVE,//飞出状态，自身加速度不为0
        MARKED, //碰到铁桶后在铁桶内的状态
        BESHOOT, //被射出之前的状态
        SLIDE, //滑落状态
        DEAD,//销毁
        DANFEI,
        Deform,//神奇果冻合并合成变形 
		Morph,//被击中后变形
        Crashed,//冰块被碎成冰渣
        ZHUANGFEI,//vip果冻随机飞，被跳跃方法占用状态开关

    }
	/// <summary>
	/// The predicates isJelly, isM_Jelly, isS_jelly, isU_jelly and isboomJelly test fixed groups of
	/// these values, so a new colour variant has to be added to the matching switch.
	/// </summary>
	public enum TYPE_ID
	{
		
		//6种果冻
		RED,
		BLUE,
		YELLOW,
		WHITE,
		BROWN,
		GREEN,
		PURPLE,
		STAKES,
		NULL,
        Packaging_red,
        Packaging_blue,
        Packaging_yellow,
        Packaging_white,
        Packaging_green,
        Packaging_purple,
        Packaging_brown,
        Ice_冰块,
        Rot_腐坏,
        Star_星星,
        Dyeing_染色红,
        Dyeing_染色蓝,
        Dyeing_染色黄,
        Dyeing_染色白,
        Dyeing_染色绿,
        Dyeing_染色紫,
        Dyeing_染色灰,
        Wild_百搭,
        AirBubbles_空气泡,
        MagicGrapes_葡萄,
        Flame_火焰果,
        Lightning_闪电豆,
		Clearance_桃子,
		Clearance_橙子,
		Clearance_樱桃,
		Clearance_苹果,
		Clearance_柠檬,
		Obstacle,
		Boss_1,
		Boss_2,
		Boss_3,
		Boss_4,
		Bossk_1,
		Bossk_2,
		Bossk_3,
		Bossk_4,
		Simulation,
		Gold,
		Random,
		Thunder,
		M_Red,
		M_Blue,
		M_Yellow,
		M_Green,
		M_White,
		M_Brown,
		M_Purple,
		G_Red,
		G_Blue,
		G_Yellow,
		G_Green,
		G_White,
		G_Brown,
		G_Purple,
		Iron,
		U_Red,
		U_Blue,
		U_Yellow,
		U_Green,
		U_White,
		U_Brown,
		U_Purple,
		Bomb1,
		Bomb2,
		Bomb3,
		BombR,
		Pinball,
		S_Red,
		S_Blue,
		S_Yellow,
		S_Green,
		S_White,
		S_Brown,
		S_Purple,
		Monitors,
		Key,
		
		
		
	}
	
	/// <summary>
	/// getShapeID covers the first five values; Pentagon maps to the Normal child shape0.
	/// </summary>
	public enum shapeType
	{
		Normal,
		Line0,
		Line1,
		Line2,
		Triangle,
		Pentagon,
		
		
	}

}
