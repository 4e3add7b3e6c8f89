/*
 * Plays one scripted character, camera or caption in a cutscene. Animationscripts clones the
 * object and hands it a list of timed orders through initOrderList. Update then counts every
 * pending order down, and when one is due, updateOrder stores its state, position, duration and
 * facing, and updateAni starts the matching tween, animator flag or scene scroll. The type set in
 * the Inspector decides which parts apply: colour monsters and the boss drive an Animator, the
 * celestial type scrolls the rank scene through RankSceneManager, and the aside type fades a UI
 * caption. Animator flags set by updateAni are cleared by updateAniBoss and updateAniMonster once
 * the named state is playing, so each one fires once.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class AnimatedObjects : MonoBehaviour {
	public Animationscripts.AOTYPE type;
	/// <summary>
	/// State of the latest order that fired; Update keeps acting on it every frame (celestial
	/// scrolling, caption fading, orbiting) until a later order replaces it.
	/// </summary>
	private Animationscripts.AOSTATE st;
	private Vector3 pos;
	private float time;
	private float laterTime;
    /// <summary>
    /// A yaw in degrees for most states, but move2 on the celestial type reads it as a scroll speed
    /// and move_around as degrees per second of orbit. It keeps its old value when an order's
    /// faceto is empty.
    /// </summary>
    private float faceTo;
	/// <summary>
	/// The same list object the spawning AniObjElements holds; orders are removed from it as they
	/// fire.
	/// </summary>
	private ArrayList orderList;
    private GameObject bossclaws_down;
	private GameObject bossclaws_catch;

	private UIPanel asidePanel;
	private UILabel asideText;

	/// <summary>
	/// tempmove tracks how far the celestial scroll has gone, and celestialMoveTarget is where a
	/// move2 order wants it to end.
	/// </summary>
	private float tempmove;
	private float celestialMoveTarget;

	private Animator m_ani;
	
	private void Start () {	
		switch (type)
		{
			case Animationscripts.AOTYPE.red:
			case Animationscripts.AOTYPE.yellow:
			case Animationscripts.AOTYPE.blue:
			case Animationscripts.AOTYPE.green:
			case Animationscripts.AOTYPE.purple:
				// Colour monsters keep their Animator on a child named obj, while the boss has it
				// on its own root.
				m_ani = transform.Find("obj").GetComponent<Animator>();
				break;
			case Animationscripts.AOTYPE.boss:
				m_ani = GetComponent<Animator>();
				m_ani.SetBool("fly",true);
				bossclaws_down = transform.Find("Claws_down").gameObject;
				bossclaws_catch = transform.Find("Claws_catch").gameObject;
				break;
			case Animationscripts.AOTYPE.aside:
				// The caption moves itself under the UI camera anchor at unit scale and starts
				// fully transparent; Update fades it in.
				transform.parent = GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
				transform.localPosition = new Vector3(0, 0, 0);
				transform.localScale = new Vector3(1, 1, 1);
				asidePanel = GetComponent<UIPanel>();
				asideText = transform.Find("text").GetComponent<UILabel>();
				asidePanel.alpha = 0;
				break;
		}
	}
	
	/// <summary>
	/// Places the object at the first order's position and turns it to that order's faceto before
	/// any order fires. The first order stays in the list and still runs when its delay expires. A
	/// say order is skipped for facing because its faceto holds caption text.
	/// </summary>
	public void initOrderList(ArrayList list)
	{
		orderList = list;
		Animationscripts.AniOrderElements elem = (Animationscripts.AniOrderElements)orderList[0];
		transform.position = elem.pos;
		
		
		if(elem.st!=Animationscripts.AOSTATE.say){
			if(elem.faceTo!=null){
				if(elem.faceTo.CompareTo(string.Empty)!=0)
					faceTo = float.Parse(elem.faceTo, CultureInfo.InvariantCulture);
			}
		}
		// With no usable faceto, faceTo is still zero here, so the object faces yaw 0.
		transform.eulerAngles = new Vector3(0,faceTo,0);
	}
	
    /// <summary>
    /// Applies one due order; the laterTime passed in has already reached zero or below and is only
    /// stored. For non-say orders a non-zero faceto is added to the current local yaw, e.g. yaw 90
    /// plus faceto 45 gives 135, though stand1, stand2, small and boss crawl then overwrite the yaw
    /// with faceTo alone.
    /// </summary>
    public void updateOrder(Animationscripts.AOSTATE st,Vector3 pos,float time,float laterTime,string faceTo )
	{
		this.st = st;
		this.pos = pos;
		this.time = time;
		this.laterTime = laterTime;
		
		if(st!=Animationscripts.AOSTATE.say){
			if(faceTo!=null){
				if(faceTo.CompareTo(string.Empty)!=0)
				{
					this.faceTo = float.Parse(faceTo, CultureInfo.InvariantCulture);
					if(this.faceTo !=0 )
					{
						transform.localEulerAngles += new Vector3(0,this.faceTo,0);
					}
				}
			}
		}
		else{
			// A say order carries the caption text in its faceto field; asideText is only looked
			// up in Start for the aside type.
			asideText.text = faceTo;

		}
		
		// Hides both claw objects before updateAni's crawl branch shows only the lowering claws
		// again.
		if (type == Animationscripts.AOTYPE.boss && st == Animationscripts.AOSTATE.crawl) {
			bossclaws_down.SetActive (false);
			bossclaws_catch.SetActive (false);
		}
		
		updateAni();
	}
	
	/// <summary>
	/// Starts the behaviour for st from the fields updateOrder has just set. States with no case
	/// here, such as surprised or halo, do nothing.
	/// </summary>
	private void updateAni()
	{

		switch(st)
		{
			case Animationscripts.AOSTATE.stand1:	
			{
				transform.position = pos;
				
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
				transform.localEulerAngles = new Vector3( 0 , faceTo , 0 );
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
				break;
			}
			case Animationscripts.AOSTATE.stand2:
			{
				if(type!=Animationscripts.AOTYPE.celestial){
					// pos.x here is a one-based slot number, not a coordinate: pos.x 3 reads
					// getRbPos(2), and the object stands 2 units above that point, or 3 for the
					// boss.
					transform.position = RankSceneManager.instance.getRbPos((int)pos.x-1) + new Vector3( 0,type==Animationscripts.AOTYPE.boss?3f:2f,0);
				}
				else{
					// The celestial type does not move itself; it scrolls the rank scene straight
					// to the recommended offset for the slot and records that offset both in the
					// shared tempMoveX and in its own tempmove.
					float rectempmove = RankSceneManager.instance.getRecommendedTempMoveX((int)pos.x-1);
					RankSceneManager.tempMoveX = rectempmove;
					tempmove = rectempmove;
					RankSceneManager.instance.rankSceneMove(RankSceneManager.tempMoveX );
					
				}
				transform.localEulerAngles = new Vector3( 0 , faceTo , 0 );
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
				break;
			}
			case Animationscripts.AOSTATE.move1:
			{
				Vector3[] paths = new Vector3[2];
				paths[0] = transform.position;
				paths[1] = pos;
				// Linear path from where the object is to pos over the order's time, turning to
				// face along the path.
				toMoveHash(paths,5,true,true,"none");
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool("fly",true);
				}
				
				break;
			}
			case Animationscripts.AOSTATE.move2:
			{
				if(type!=Animationscripts.AOTYPE.celestial){
					Vector3[] paths = new Vector3[2];
					paths[0] = transform.position;
					paths[1] = RankSceneManager.instance.getRbPos((int)pos.x-1) + new Vector3( 0,type==Animationscripts.AOTYPE.boss?3f:2f,0);
					toMoveHash(paths,10,false,false,"none");
				}
				else{
					// Only the target is set here; Update then scrolls toward it a step at a time
					// at faceTo units per second.
					celestialMoveTarget = RankSceneManager.instance.getRecommendedTempMoveX((int)pos.x-1);
					RankSceneManager.tempMoveX = celestialMoveTarget;
				}
				
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool("fly",true);
				}
				
				break;
			}
			case Animationscripts.AOSTATE.move3:
			{
				
				Vector3[] paths = new Vector3[2];
				paths[0] = transform.position;
				paths[1] = pos;
				toMoveHash(paths,5,false,false,"none");
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
				
				break;
			}
				
				case Animationscripts.AOSTATE.move_loop:
			{
				
				
				Vector3[] paths = new Vector3[2];
				paths[0] = transform.position;
				paths[1] = pos;
				// Goes to pos and back repeatedly via pingpong looping, facing along the path.
				toMoveHash(paths,5,true,true,"pingpong");
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
				break;
			}
				
			case Animationscripts.AOSTATE.move_around:
			{
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
				break;
			}
			
			case Animationscripts.AOSTATE.lookatmove:
				break;
			
			case Animationscripts.AOSTATE.jump:{
				
				
				Vector3[] paths = new Vector3[2];
				paths[0] = transform.position;
				// A pingpong tween 0.5 units straight up and back down.
				paths[1] = transform.position + new Vector3(0,0.5f,0);
				toMoveHash(paths,5,false,false,"pingpong");
				break;
			}
				
			case Animationscripts.AOSTATE.small:
			{
				
				// A local copy of localPosition that hides the pos field: the object shrinks to
				// nothing while sinking 3 units and moving 0.5 back in z, both over the order's
				// time.
				Vector3 pos = transform.localPosition;
				iTween.scaleTo(gameObject,time,0,new Vector3(0,0,0));
				iTween.moveTo(gameObject,time,0,new Vector3(pos.x,pos.y-3,pos.z-0.5f));
				
				transform.localEulerAngles = new Vector3( 0 , faceTo , 0 );
				break;
			}
			
			case Animationscripts.AOSTATE.push:
			{
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
				break;
			}	
				
			case Animationscripts.AOSTATE.crawl:{
				if (type == Animationscripts.AOTYPE.boss) {
					transform.localEulerAngles = new Vector3( 0 , faceTo , 0 );
					m_ani.SetBool ("absorbenergy", true);

					bossclaws_down.SetActive(true);
					Vector3 bosspos = bossclaws_down.transform.localPosition;
					// The lowering claws drop 1.2 units over half the time, and a second tween
					// delayed by that half brings them back; with time 2, each leg lasts 1 second.
					iTween.moveTo(bossclaws_down,time/2,0,bosspos - new Vector3(0,1.2f,0));
					iTween.moveTo(bossclaws_down,time/2,time/2,bosspos);
				}
				break;
			}
				
			case Animationscripts.AOSTATE.disappear:{
				
				// Other objects vanish at once, while the caption fades out in Update and destroys
				// itself at zero alpha.
				if(type!=Animationscripts.AOTYPE.aside){
					Destroy(gameObject);
				}
				break;
			}
				
			case Animationscripts.AOSTATE.laugh:
			{
				if (isMonsterType()) {
					m_ani.SetBool("laugh", true);
				}
				break;
			}
				
			case Animationscripts.AOSTATE.cry:
			{
				if (isMonsterType()) {
					m_ani.SetBool("cry", true);
				}
				break;
			}
				
			case Animationscripts.AOSTATE.laugh2:
			{
				if (isMonsterType()) {
					m_ani.SetBool("laugh2", true);
				}
				break;
			}
				
			case Animationscripts.AOSTATE.angry:
			{
				if (isMonsterType()) {
					m_ani.SetBool("angry", true);
				}
				break;
			}
			
			case Animationscripts.AOSTATE.stop_land:
			{
				
				Vector3[] paths = new Vector3[2];
				paths[0] = transform.position;
				// Drops straight down to y 0, keeping x and z.
				paths[1] =  new Vector3(paths[0].x,0,paths[0].z);
				toMoveHash(paths,5,false,false,"none");;
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool ("fly", true);
				}
			
				break;
			}
			
			case Animationscripts.AOSTATE.stop:
			{
				if(type!=Animationscripts.AOTYPE.celestial){
					Vector3[] paths = new Vector3[2];
					paths[0] = transform.position;
					// Tweens from the current position to itself, which holds the object in place
					// for the order's time.
					paths[1] = transform.position;
					toMoveHash(paths,5,false,false,"none");
				}
				else{
					float rectempmove = RankSceneManager.instance.getRecommendedTempMoveX((int)pos.x-1);
					RankSceneManager.tempMoveX = rectempmove;
					tempmove = rectempmove;
				}
				
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool("fly",true);
				}
				break;
			}
				
			case Animationscripts.AOSTATE.lookat:
			{
				if(type==Animationscripts.AOTYPE.camera)
				{
					// Only the camera type turns toward pos.
					transform.LookAt(pos);	
				}	
				if (type == Animationscripts.AOTYPE.boss) {
					m_ani.SetBool("fly",true);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Builds the option table for iTweenNew.MoveTo: linear easing, no delay and a duration taken
	/// from the time field. looktarget is added only when asked for, and looptype is passed through
	/// as given, 'none' or 'pingpong'.
	/// </summary>
	private void toMoveHash(Vector3[] paths,float sp,bool isLookAtPaths,bool isorienttopath,string looptype)
	{
		Hashtable hash = new Hashtable();
		hash.Add( "path",paths );
		hash.Add( "easeType",iTweenNew.EaseType.linear);
		hash.Add( "time",time );
		if(isLookAtPaths)
		hash.Add( "looktarget",paths );
		hash.Add( "movetopath",false );
		hash.Add( "delay",0 );
		hash.Add( "loopType",looptype );
		hash.Add( "orienttopath",isorienttopath );
		iTweenNew.MoveTo(gameObject, hash);
	}
	
	/// <summary>
	/// Runs every frame and needs orderList set by initOrderList first. Every pending order's
	/// laterTime counts down together from the moment the object spawned, so delays are measured
	/// from spawn, not from the previous order: delays 1 and 3 fire about 1 s and 3 s after spawn.
	/// </summary>
	private void Update (){
		
		for (int i=0; i<orderList.Count; i++) {
			Animationscripts.AniOrderElements elem = (Animationscripts.AniOrderElements)orderList[i];
			elem.laterTime-=Time.deltaTime;
			if(elem.laterTime<=0){
				updateOrder(elem.st,elem.pos,elem.time,elem.laterTime,elem.faceTo);
				orderList.RemoveAt(i);
			}
		}
		
		switch(type)
		{
		case Animationscripts.AOTYPE.celestial:
			if(st == Animationscripts.AOSTATE.move2)
			{
				// Celestial move2: tempmove approaches the target at faceTo units per second, and
				// the scene is scrolled by the same signed amount. For example, faceTo 4 with a
				// 0.02 s frame scrolls 0.08 toward the target.
				tempmove = Mathf.MoveTowards( tempmove , celestialMoveTarget , faceTo * Time.deltaTime);
				if(tempmove!=celestialMoveTarget){
					float vv = tempmove>celestialMoveTarget?-faceTo:faceTo;
					RankSceneManager.instance.rankSceneMove( vv*Time.deltaTime );
				}
			}
			break;
		case Animationscripts.AOTYPE.aside:
			if(asidePanel!=null){
				if(st == Animationscripts.AOSTATE.disappear)
				{
					// Alpha changes by one unit per second, so a full fade in or out takes about a
					// second.
					asidePanel.alpha = Mathf.MoveTowards(asidePanel.alpha,0f,Time.deltaTime);
					if(asidePanel.alpha == 0){
						Destroy(gameObject);
					}
				}
				else{
					if(asidePanel.alpha!=1f){
						asidePanel.alpha = Mathf.MoveTowards(asidePanel.alpha,1f,Time.deltaTime);
					}
				}
			}
			break;
		}
		
		switch(st)
		{
			case Animationscripts.AOSTATE.move_around:
				if(type==Animationscripts.AOTYPE.camera){
				}
				// Orbits pos around the world up axis at faceTo degrees per second while keeping
				// it in view.
				transform.LookAt(pos);
				transform.RotateAround(pos,Vector3.up,faceTo*Time.deltaTime);
				break;
			case Animationscripts.AOSTATE.move_loop:
				break;	
		}
		
		updateAniBoss();
		updateAniMonster();
	}
    /////////////////////////// 一下是各种演出方式的方法/////////////////////
	private void updateAniBoss(){
		// A boss flag is cleared once layer 0 is fully in the matching state and not blending, so
		// each SetBool acts as a one-shot trigger. Once behit2 has played through at least once
		// (normalizedTime 1 or more), land is requested.
		if (type == Animationscripts.AOTYPE.boss) {
			if (m_ani != null) {
				AnimatorStateInfo stateInfo = m_ani.GetCurrentAnimatorStateInfo(0);
				if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.land") && !m_ani.IsInTransition (0)) {
					m_ani.SetBool ("land",false);
				}
				if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.behit") && !m_ani.IsInTransition (0)) {
					m_ani.SetBool ("behit",false);

					if(stateInfo.normalizedTime >= 1.0f){
						
					}
				}
				if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.fly") && !m_ani.IsInTransition (0)) {
					m_ani.SetBool ("fly",false);
				
					if(stateInfo.normalizedTime >= 1.0f){
						
					}
				}

				if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.absorbenergy") && !m_ani.IsInTransition (0)) {
					m_ani.SetBool ("absorbenergy",false);

					if(stateInfo.normalizedTime >= 1.0f){
						
					}
				}
				
				if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.behit2") && !m_ani.IsInTransition (0)) {
					m_ani.SetBool("behit2",false);

					if(stateInfo.normalizedTime >= 1.0f){
						m_ani.SetBool("land",true);
					}
				}
			}
		}
	}
	
	private void updateAniMonster(){
		// The same one-shot clearing for the four emotion flags that updateAni sets on colour
		// monsters.
		if (m_ani != null && isMonsterType()) {
			AnimatorStateInfo stateInfo = m_ani.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.laugh") && !m_ani.IsInTransition (0)) {
				m_ani.SetBool ("laugh",false);	
			}
			if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.cry") && !m_ani.IsInTransition (0)) {
				m_ani.SetBool ("cry",false);	
			}
			if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.laugh2") && !m_ani.IsInTransition (0)) {
				m_ani.SetBool ("laugh2",false);	
			}
			if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.angry") && !m_ani.IsInTransition (0)) {
				m_ani.SetBool ("angry",false);	
			}
		}
	}

	/// <summary>
	/// True only for the five colour types, the ones whose Animator Start looks up on the obj
	/// child.
	/// </summary>
	private bool isMonsterType(){ /* 主要用来监听 （是小怪） 的状态动画 */
		switch(type)
		{
		case Animationscripts.AOTYPE.red:
		case Animationscripts.AOTYPE.yellow:
		case Animationscripts.AOTYPE.blue:
		case Animationscripts.AOTYPE.green:
		case Animationscripts.AOTYPE.purple:
			return true;
		default:
			return false;
		}
	}
}
