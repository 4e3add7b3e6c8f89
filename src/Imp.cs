/*
 * Drives an imp that hides inside jellies, using the integer st as its state: 0 spins in place, 4
 * walks to a stay position, 1 and 2 sit inside a host jelly, and 3 rises back out. Move counts
 * down a random delay and calls toMoveTarget. movetoTarget walks to the chosen spot and calls
 * toDisappear, which spawns a host jelly there. Update follows that host until it slides, then
 * toReduction lifts the imp out and toMove restarts the cycle. The parameterless init must run
 * before toDisappear or toReduction, since it sets the audio source and the imp model they use.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// impç±
/// </summary>
/// 
[AddComponentMenu("MyGame/Imp")]
public class Imp : MonoBehaviour {
	
	private AudioSource m_audio;
	/// <summary>
	/// åé¡ºéé³ä¹
	/// </summary>
	public AudioClip audio_reduction;
	/// <summary>
	/// impåºç°ç±»å
	/// </summary>
		public enum moveType
		{
			/// <summary>
			/// éæºå¯¼åºåé¡ºéç§»å¨
			/// </summary>
			type1=0,

		}

	/// <summary>
	/// impåºç°ç±»å
	/// </summary>
		public moveType m_type;

	/// <summary>
	/// impç¶æ
	/// moveï¼ç§»å¨ï¼,disappearï¼æ¶å¤±ï¼,hostï¼æé¥°ï¼,
	/// </summary>
	public int st=0;
	/// <summary>
	/// Vector3.zero marks that no target is set yet; updateTargetpos and movetoTarget both test for
	/// it.
	/// </summary>
	Vector3 targetpos=new Vector3();
	/// <summary>
	/// Point the imp rises back to in state 3, which ends once the imp is within 0.1 of it.
	/// </summary>
	Vector3 lastPos=new Vector3();
	/// <summary>
	/// impå¼¹åºç¹æARTå¯¹è±¡
	/// </summary>
	public Transform trans_FX_Imp;
	/// <summary>
	/// éæºæ¶å¤±å»¶æ¶æ¶é´
	/// </summary>
	private float delay_Disappear=0;
	//éæºæ¶å¤±å»¶æ¶æ¶é´æä½å¼
	private float min_delay;
	//éæºæ¶å¤±å»¶æ¶æ¶é´æå¤§å¼
	private float max_delay;
	
	/// <summary>
	/// ä¿å­impä¿¡æ¯çJellyç±»
	/// </summary>
	[HideInInspector]
	public Jelly impHost=null;
	/// <summary>
	/// å½éæ©imp è±ç±»åæ¶,æé¥°æ¶çè±ç±»å
	/// </summary>
	[HideInInspector]
	public Jelly.TYPE_ID impHost_Type;
	//åé¡ºæ¶é´æ»ç»
	float delay=0;
	//impçå¯¹è±¡
	GameObject imp_obj=null;

	/// <summary>
	/// æ¯å¦ç»æåº
	/// </summary>
	[HideInInspector]
	public bool isCanDestory=false;
	/// <summary>
	/// æ¾ç¤ºè±ç±»åç¨å
	/// </summary>
	private Jelly showImpTypeJ=null;
	private float changeDelay;
	private float faceto;
	/// <summary>
	/// Turns the imp to yaw faceto degrees around the world Y axis and places it at pos.
	/// </summary>
	void setOutInfo(float faceto,Vector3 pos){
		transform.eulerAngles=new Vector3(0,faceto,0);
		transform.position=pos;
	}
	/// <summary>
	/// impåºç°æ¹å¼
	/// m_m_type:impåºç°ç±»å
	/// min_delay:éæºæ¶å¤±å»¶æ¶æ¶é´æä½å¼
	/// max_delay:éæºæ¶å¤±å»¶æ¶æ¶é´æå¤§å¼
	/// </summary>
	public void init(moveType m_m_type,float min_delay,float max_delay){
						sp=Random.Range(0.2f,0.8f);
		// Integer Random.Range excludes its upper bound, so r is 0 to 3, one value per edge of the
		// play area; the integer x or z offsets likewise run from -3 to 2 or from -5 to 4.
		int r=Random.Range(0,4);
		switch(r){
		case 0:
			setOutInfo(0,new Vector3(Random.Range(-3,3), 2.6f, 7.5f));
			break;
		case 1:
			setOutInfo(180,new Vector3(Random.Range(-5,5) ,2.6f , -5.0f));
			break;
		case 2:
			setOutInfo(90,new Vector3(3.0f ,2.6f , Random.Range(-5,5)));
			break;
		case 3:
			setOutInfo(-90,new Vector3(-3.0f, 2.6f, Random.Range(-5,5)));
			break;
		}
		
		this.min_delay=min_delay;
		this.max_delay=max_delay;
	}

				void Start () {
			

	}
	public void init(){
				// Looks up the child named "Imp" and hides it; toReduction shows it again, and
				// state 2 hides it once the imp reaches its target.
				imp_obj=transform.Find("Imp").gameObject;
				imp_obj.SetActive (false);
		m_audio = audio;
	}

	/// <summary>
	/// ä»è§ç¨éæ¶å¤±åºç°æé¥°åæ¶,æé¥°æ¶å¤±
	/// </summary>
	public void toDisappear(){
		// This 0.3 second delay is what the SLIDE branch in Update counts down before releasing
		// the imp.
		delay = 0.3f;
		st = 1;
		m_audio.PlayOneShot (audio_reduction) ;
		lastPos = transform.position;
		iTween.moveTo (gameObject, 0.4f, 0f, targetpos);
		Instantiate (trans_FX_Imp, targetpos, Quaternion.identity);
		// The host jelly is spawned at targetpos with a trigger collider and is flagged as holding
		// an imp.
		impHost = JellysData.instance.addJellyToScene (impHost_Type, targetpos);
		impHost.collider.isTrigger = true;
		impHost.isHaveImp = true;
	}
	/// <summary>
	/// impä»æé¥°åº§æ ç°å½¢è³å¨åº·
	/// </summary>
	public void toReduction ()
	{
				st = 3;
		m_audio.PlayOneShot (audio_reduction) ;
		// Rises to height 2.6 above the current spot; state 3 in Update waits until the imp is
		// within 0.1 of that point.
		lastPos = new Vector3 (transform.position.x, 2.6f, transform.position.z);
				iTween.moveTo (gameObject, 0.5f, 0f, lastPos);
				// The post-increment passes the count from before this hit to the achievement,
				// while PlayerPrefs stores the incremented value.
				Achievement.updateAchRate (38, GameManager.hitfrequency_imp ++);
				PlayerPrefs.SetInt ("hitfrequency_imp", GameManager.hitfrequency_imp);
		imp_obj.SetActive (true);
	}
	/// <summary>
	/// impä»åºå­å¼¹ç¶ææ¨¡å¼è½¬å»¶æ¶æ¶å¤±ç¶æ
	/// </summary>
	public void toMove(){
		// Spin time in state 0 is 0.5 to 1.0 seconds, which at 60 frames per second is about 30 to
		// 60 Move calls.
		delay_Disappear=Random.Range(0.5f,1.0f);
		st=0;
		if(showImpTypeJ!=null){
			Destroy(showImpTypeJ.gameObject);
		}
		// A fresh preview jelly of the host type is parented half a unit above the imp with its
		// shadow off; any earlier one is destroyed first, so only one exists at a time.
		showImpTypeJ=JellysData.instance.addJellyToScene(impHost_Type,Vector3.zero,false);
		showImpTypeJ.transform.parent=this.transform;
		showImpTypeJ.setJellyShadowShow(false);
		showImpTypeJ.transform.localPosition=new Vector3(0,0.5f,0);
	}
	/// <summary>
	/// ç¨äºå¤æ­impæ¯å¦å¤äºé£è¡ç¶æ
	/// </summary>
	public bool isMove(){
				return st == 0;
	}
	/// <summary>
	/// æ¯å¦å¼å§é¨å½±
	/// </summary>
	public bool isDisappear(){
				return st == 1;
	}

	/// <summary>
	/// æ¯å¦å¼å§æé¥°
	/// </summary>
	public bool isHost(){
				return st == 2;
	}
	/// <summary>
	/// æ¯å¦æ­£å¨subståæµæé¥°
	/// </summary>
	public bool isImpFly ()
	{
				// True in states 0, 3 and 4.
				return st != 1 && st != 2;
	}
	/// <summary>
	/// impä»¥åæºåå¼çå¨è±ç±»ä¸,å¼å§æé¥°
	/// </summary>
	public void setImpHost(Jelly j){
		// Attaches the imp to an existing jelly instead of spawning one, and copies that jelly's
		// type so the next hidden jelly matches it.
		st = 2;
		transform.position = j.transform.position;
		impHost = j;
		impHost_Type = impHost.m_type;
		delay = 0.3f;
	}
	float sp=1;
	void Update () {
				// Nothing advances while loading is shown or before the camera's opening finishes.
				if(Loading.instance.isShow())return;
				if(!MainCamera.instance.isBeginOver())return;
			switch(st){
			case 0:
				Move();
				break;
			case 1:
				//å¨å½±ç¶æ
				st=2;
				break;
			case 2:
				//æé¥°ç¶æå½è¾¾ç®çå°å®¹ç¹
					float v=Vector3.Distance (transform.position, targetpos);
					if(v<0.01f){
					if(showImpTypeJ!=null){
									Destroy(showImpTypeJ.gameObject);
					}
			
					imp_obj.SetActive (false);
					}
				//å¯»æ¾ç®çè±
				if(impHost!=null){
					transform.position=impHost.transform.position;
					// A sliding host only lets the imp out after the delay expires. Once the host is
					// destroyed (null), a marked one takes the imp with it; any other releases it.
					if(impHost.m_state==Jelly.State.SLIDE){
					delay -= Time.deltaTime;
							//ç°é¢åä¸ä¸ª
							if (delay < 0) {
									//å¨åé¡ºåä¼åæ¶å¤±
								JellysData.instance.removeListJelly(impHost);
									//æ°é¡ºå·¦å³ä¸¤è¾¹é¾ç­ç¾¤ä¼¼ç®­å¶åº,å¼ä¸ºxé¡º,xåä¸è·¯å¾ä¸­å¿ä½å¼,xå,ä¸ºå³é¡º
									Instantiate (trans_FX_Imp,transform.position, Quaternion.identity);
									toReduction ();
								}
				}
				}else if(impHost.m_state==Jelly.State.MARKED){
					//ä»¥å¦ä¸è¯å°ä¸ºè¿éç§»éå¼å¼¹,ç§»éä¹åå¼å¼¹é¢åº¦æ¶å¤±
									if(showImpTypeJ!=null){
									Destroy(showImpTypeJ.gameObject);
					}
			
					JellysData.instance.removeImp(this);
								}else{
									Instantiate (trans_FX_Imp,transform.position, Quaternion.identity);
									toReduction ();
								}
				break;
			case 3:
				float w=Vector3.Distance (transform.position, lastPos);
					if(w<0.1f){
						toMove();
					
					
					}
					break;
		case 4:
			//é¡ºæç®çå¤
			movetoTarget();
			break;
		
			}
		updateAni ();
	}
	/// <summary>
	/// Ani.
	/// </summary>
	void updateAni ()
	{
	
	}
	/// <summary>
	/// impç§»å¨
	/// </summary>
	void Move ()
	{
			// Spins at 2000 degrees per second about Y while the countdown runs.
			delay_Disappear -= Time.deltaTime;
			transform.Rotate (new Vector3 (0, 2000 * Time.deltaTime, 0));

			if (delay_Disappear < 0) {
				//è¾¾å°æé¥°æ¶å»¶æ¶æ¶é´æ»±
				toMoveTarget ();
			}

	}
	public void updateTargetpos(float sp){
		// Shifts the target along z by sp, but only once a target exists.
		if(targetpos!=Vector3.zero){
			targetpos.z+=sp;
		}
	}
	/// <summary>
	/// ç¨äºå¤æéè¦éæ·ç®æ éæçè±ç±»,å¦ææå³éæäºæ·ç±»å
	/// </summary>
	void toMoveTarget ()
	{
				st = 4;
						

		targetpos=JellysData.instance.getImpStayPos(impHost_Type);
		Vector3 lastpos=transform.position;
		// The second tween is delayed by 0.25 seconds, the length of the first, so the imp hops up
		// half a unit and then drops back.
		iTween.moveTo (gameObject, 0.25f, 0,new Vector3(lastpos.x,lastpos.y+0.5f,lastpos.z) );
		iTween.moveTo (gameObject, 0.25f, 0.25f, new Vector3(lastpos.x,lastpos.y,lastpos.z));
	}
	/// <summary>
	/// ç´æ¥éæ·è¿éç®æ è±çåº§æ 
	/// </summary>
	void movetoTarget ()
	{
				Vector3 srcAngle = transform.eulerAngles;
				transform.LookAt (targetpos);
				
				Vector3 dstAngle = transform.eulerAngles;
				//å¦æå½åæ¹åè¿ä¸å­å©ç®æ æ¹åï¼åå¼å§åè¿è¡èªå·±çç§»å¨ï¼åç¨åè½¬å¨ç¹æ°æ¯ä½¿å¶è½¬å¨é¡ºæå°æ¹å
				float newEulerAngle=Mathf.MoveTowards (srcAngle.y, dstAngle.y, 400 * Time.deltaTime);
				transform.eulerAngles =new Vector3(srcAngle.x,newEulerAngle,srcAngle.z);
				// The imp walks forward, at 3 units per second, only once it faces exactly toward
				// the target.
				if (newEulerAngle == dstAngle.y) {
						transform.Translate(new Vector3(0,0,3*Time.deltaTime));

						// The distance ignores the target's height by comparing it at y 2.6.
						float jl=Vector3.Distance (new Vector3 (targetpos.x, 2.6f, targetpos.z), transform.position);
						// When isNullRound reports true for the target, a new stay position of the
						// host type is picked.
						if(JellysData.instance.isNullRound(targetpos)){
							targetpos=JellysData.instance.getImpStayPos(impHost_Type);
						
						}
						if (jl < 0.1f) {
							//å°è¾¾å°è¿éä¹ååä»£ç æ¥éæ·è±ç


						
							Jelly j=JellysData.instance.isTargetJelly(targetpos);
							//ä¸ºä»å¨ä¸å­å¼¹è±ççæ¯è¢«è±ç¨å,ææ¯ç ´åäºè¿ä¹¡è±,ç»ä¸è±,ä¿ææ¶é´
							if(j!=null){
							ArrayList nullJelly=new ArrayList();
							JellysData.instance.getNearestNullPoint( nullJelly,j.transform.position);
								if (nullJelly.Count > 0) {
									targetpos = (Vector3)nullJelly [Random.Range (0, nullJelly.Count)];
								} else {
									//ç¨å,åéæ°å¯»æ¾
									toMoveTarget ();

									return;
								}
							}


							// A zero target is treated as having no spot and restarts the search;
							// any other target makes the imp hide there.
							if (targetpos == Vector3.zero) {
										toMoveTarget();
										
								} else {
									toDisappear();
										
								}
							
					
						}
				}
	

	}

}
