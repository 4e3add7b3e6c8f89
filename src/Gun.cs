/*
 * Drives the player's launcher. Each frame it turns away from the manager's shoot position,
 * recomputes muzzle points on circles around itself, fires any queued shot and keeps a stream of
 * guide trackballs alive. The field gunSt steps through aiming (0), switching to spray (1),
 * spraying (2) and switching back (3), with the timed changes made in Update. toSetGunShoot only
 * raises a flag that the next Update consumes while aiming, and sprays are spawned from
 * FixedUpdate while in state 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("MyGame/Gun")]
public class Gun : MonoBehaviour {

	private Transform m_transform;
	private Animator m_ani;
	/// <summary>
	/// Set to the last Gun whose Awake ran; other code reaches the launcher through it.
	/// </summary>
	public static Gun instance;
	/// <summary>
	/// Spawn point for shot effects and sprays. RotateTo rebuilds it every frame, and it sits one
	/// unit lower while the spray gun is out.
	/// </summary>
	public Vector3		gunmuzzle_pos;
	public Vector3		gunmuzzle_nextpos;
	public Vector3 		simulationStayPos;
	public Transform	m_shootFx;
	public Transform	trans_Spray;
	public GameObject 	nextShootPos;
	private GameObject 	sprayfx;
	private bool		isShoot;
	public Transform	trans_lineAdd;
	private AudioSource m_audio;
	public AudioClip	a_shootClip;
	private GameObject 	changeGunFx;
	private GameObject 	lbshootFX;
	/// <summary>
	/// Spray transforms spawned in state 2; toSpray replaces the list without destroying its
	/// entries.
	/// </summary>
	private ArrayList spraylist = new ArrayList();
	private GameObject win_monkey;
	private GameObject gun_obj;
	private float sprayTime;
	/// <summary>
	/// Length factors indexed by GameManager.itemuprate[4]. Guide lifetime is 0.77 times the entry
	/// and ray reach is 4 times it, so entry 10 (2.0) gives 1.54 and 8.
	/// </summary>
	public 	static  float[] lineLen = {1.0f,1.1f,1.2f,1.3f,1.4f,1.5f,1.6f,1.7f,1.8f,1.9f,2.0f,2.5f};
	/// <summary>
	/// Runs before Start, so trackballList exists before Update adds to it. Muzzle points start
	/// straight behind the gun along -z.
	/// </summary>
	void Awake(){
		instance = this;
		m_transform = transform;
		trackballList = new ArrayList();
		gunmuzzle_pos = new Vector3(m_transform.position.x,0,m_transform.position.z - far);
		gunmuzzle_nextpos = new Vector3(m_transform.position.x,m_transform.position.y+0.5f,m_transform.position.z);
		simulationStayPos = new Vector3(m_transform.position.x,0,m_transform.position.z - s_far);
	}
	/// <summary>
	/// Looks up the children "sprayfx", "lightfx", "monkey" and "obj" and the scene object
	/// GameUi/changegunfx by name. If any is absent, Find returns null and reading gameObject
	/// throws.
	/// </summary>
	void Start ()
	{
		m_ani = GetComponent<Animator>();
		m_ani.SetBool("still",true);
		trans_lineAdd.position = this.transform.position;
		m_audio = audio;
		changeGunFx = GameObject.Find("GameUi/changegunfx");
		changeGunFx.SetActive(false);
		sprayfx = transform.Find("sprayfx").gameObject;
		sprayfx.SetActive(false);
		lbshootFX = transform.Find("lightfx").gameObject;
		lbshootFX.SetActive(false);
		updateGun();
		win_monkey = transform.Find ("monkey").gameObject;
		win_monkey.SetActive (false);
		gun_obj = transform.Find ("obj").gameObject;
	}
	/// <summary>
	/// Resets the gun rotation, hides its body and plays "win" on the monkey child. The tweens with
	/// delay 1 start after the 1-second ones: the monkey rises 3 units while turning 180 degrees,
	/// then settles to 1.2 and turns back.
	/// </summary>
	public void toShowWin_Monkey(){
		changjing_juese.instance.showWin ();
		transform.eulerAngles = Vector3.zero;
		PartnersAni pa = win_monkey.GetComponent<PartnersAni> ();
		pa.toSetAni ("win");
		Vector3 pos = win_monkey.transform.localPosition;
		iTween.moveTo(win_monkey,1.0f,0,pos+new Vector3(0,3.0f,0));
		iTween.moveTo(win_monkey,0.5f,1,pos+new Vector3(0,1.2f,0));
		Vector3 re = win_monkey.transform.localEulerAngles;
		iTween.rotateTo (win_monkey, 1.0f,0, re + new Vector3 (0, 180, 0));
		iTween.rotateTo (win_monkey, 0.5f,1, re);
		gun_obj.SetActive (false);
		JellysData.instance.addBossTaFX (transform.position);
	}
	public void toShowLbShootFX(){
		lbshootFX.SetActive (true);
	}
	private void updateGun(){
	}
	/// <summary>
	/// True in every state except aiming, including both switching states.
	/// </summary>
	public bool isSpray(){
		return !(gunSt == 0);
	}
	/// <summary>
	/// Lowers both muzzle points by one unit, which state 3 undoes. It also starts a 2-second
	/// switch timer and hides the aiming guides.
	/// </summary>
	public void toSpray(){
		gunSt = 1;
		setShowShootLine(false);
		gunmuzzle_pos -= new Vector3 (0, 1.0f, 0);
		gunmuzzle_nextpos -= new Vector3 (0, 1.0f, 0);
		m_ani.SetBool ("tospray", true);
		changeGunTime = 2.0f;
		changeGunFx.SetActive(true);
		sprayfx.SetActive(true);
		spraylist = new ArrayList();
		GameUi.instance.setItemUiShow (false);
		GameManager.instance.toResSTV_Choice ();
	}
	/// <summary>
	/// 0 aim, 1 switching to spray, 2 spraying, 3 switching back.
	/// </summary>
	private int gunSt = 0;
	float changeGunTime = 0.0f;
	/// <summary>
	/// Enters state 3 from any state; Update raises the muzzle points again after 2 seconds.
	/// </summary>
	public void backGun(){
		gunSt = 3;
		m_ani.SetBool ("backgun", true);
		changeGunTime = 2.0f;
		GameUi.instance.setItemUiShow (true);
	}
	public bool isbackGun(){
		return gunSt == 3;
	}
	/// <summary>
	/// Does nothing on boss levels or while turning. Otherwise it queues a shot and retextures the
	/// shared ball material to the next jelly's colour; other types keep the previous texture.
	/// </summary>
	public void toSetGunShoot(){
		if (JellysData.instance.isBossLand()){			//如果在boss关，无法发射
			return;
		}
		if (isTurnGun) {
			return;
		}
		isShoot = true;
		if(rengqiu_m==null){
			rengqiu_m = Resources.Load<Material>("juese/qiu");
		}
		switch(GameManager.instance.m_nextsj.m_type){
			case Jelly.TYPE_ID.RED:{
				rengqiu_m.mainTexture = Resources.Load<Texture>("juese/qiu1");
			}break;
			case Jelly.TYPE_ID.BLUE:{
				rengqiu_m.mainTexture = Resources.Load<Texture>("juese/qiu4");
			}break;
			case Jelly.TYPE_ID.BROWN:{
				rengqiu_m.mainTexture = Resources.Load<Texture>("juese/qiu3");
			}break;
			case Jelly.TYPE_ID.GREEN:{
				rengqiu_m.mainTexture = Resources.Load<Texture>("juese/qiu2");
			}break;
			default:{
			}break;
		}
		changjing_juese.instance.showAnimation ("zhuangtian");
		skillPanel.instance.CleanTeXiao ();
	}
	/// <summary>
	/// Loaded once and reused. Changing its mainTexture changes every renderer that shares this
	/// material asset.
	/// </summary>
	private Material rengqiu_m;
	/// <summary>
	/// Counts physics steps only in state 2 and spawns a spray on every fifth, 1.6 above the muzzle
	/// and turned 180 degrees from the gun. At Unity's default 0.02 s fixed step, that is ten
	/// sprays a second.
	/// </summary>
	private void addSpray(){
		if(gunSt!=2){
			return;
		}
		time++;
		if(time % 5 == 0){
			Transform spray_t = Instantiate(trans_Spray)as Transform;
			spray_t.position = gunmuzzle_pos + new Vector3(0,1.6f,0);
			spray_t.eulerAngles = this.transform.eulerAngles + new Vector3 (0,180,0);
			spraylist.Add(spray_t);
		}
	}
	private long time;
	void FixedUpdate(){
		addSpray();
	}
	/// <summary>
	/// Nothing runs while loading, on the lose screen or after a win.
	/// </summary>
	void Update(){
		if(Loading.instance.isShow()){
			return;
		}
		if(loseInterface.instance.isShow() || GameManager.instance.isGameWin){
			return;
		}

		if(gunSt == 1){
			changeGunTime -= Time.deltaTime;
			if(changeGunTime < 0){
				gunSt = 2;
				sprayTime = 10.0f;
			}
		}else if(gunSt == 2){
		}else if(gunSt == 3){
			changeGunTime -= Time.deltaTime;
			if(changeGunTime < 0){
				setShowShootLine(true);
				gunmuzzle_pos += new Vector3 (0, 1.0f, 0);
				gunmuzzle_nextpos += new Vector3 (0, 1.0f, 0);
				gunSt = 0;
				changeGunFx.SetActive(false);
				sprayfx.SetActive(false);
			}
		}
		// The flag is cleared in every state, so a shot requested outside state 0 is dropped. The
		// effect takes the yaw toward the target plus 180 and keeps its initial pitch and roll.
		if(isShoot){
			if(gunSt == 0){
				Transform fx = (Transform)Instantiate(m_shootFx,gunmuzzle_pos,Quaternion.LookRotation(new Vector3(0,90,0)));
				var ep = fx.eulerAngles;
				fx.LookAt(GameManager.instance.getShootPos());
				var ep2 = fx.eulerAngles;
				fx.eulerAngles = new Vector3(ep.x,ep2.y + 180 ,ep.z);
				GameManager.instance.toShootJelly();
				m_audio.PlayOneShot(a_shootClip);
				lbshootFX.SetActive(false);
			}
			isShoot = false;
		}
		// Clears each animator bool once its state is playing and not in transition, so each bool
		// acts once. When "backgun" has played through (normalizedTime 1), "still" is set again.
		AnimatorStateInfo info = m_ani.GetCurrentAnimatorStateInfo(0);
		if(info.nameHash == Animator.StringToHash("Base Layer.still") && !m_ani.IsInTransition(0)){//瞄准等待
			m_ani.SetBool("still",false);
		}else if(info.nameHash == Animator.StringToHash("Base Layer.tospray") && !m_ani.IsInTransition(0)){
			m_ani.SetBool("tospray",false);
		}else if(info.nameHash == Animator.StringToHash("Base Layer.backgun") && !m_ani.IsInTransition(0)){
			m_ani.SetBool("backgun",false);
			if(info.normalizedTime >= 1){
				m_ani.SetBool("still",true);
			}
		}
		addShootingGuides();
		RotateTo();
	}
	public void playShootSound(){
		m_audio.PlayOneShot(a_shootClip);
	}
	/// <summary>
	/// Showing guides is refused unless aiming. Nothing changes while MagicTrackball.isShow is set;
	/// setShowShootLine2 is the same without that check.
	/// </summary>
	public void setShowShootLine(bool isb){
		if(isb && gunSt != 0){
			return;
		}
		if(MagicTrackball.isShow){
			return ;
		}
		for(int n=0;n<trackballList.Count;n++){
			MagicTrackball tb = (MagicTrackball)trackballList[n];
			if(tb != null){
				tb.setPlaneShow(isb);
			}
		}
	}
	public void setShowShootLine2(bool isb){
		if(isb && gunSt != 0){
			return;
		}
		for(int n=0;n<trackballList.Count;n++){
			MagicTrackball tb = (MagicTrackball)trackballList[n];
			if(tb != null){
				tb.setPlaneShow(isb);
			}
		}
	}
	float laterTime = 0.2f;
	/// <summary>
	/// Spawns a guide at trans_lineAdd every 0.15 s (the first after 0.2 s). It prunes destroyed
	/// entries, then destroys at most one guide per frame: the first in list order whose z is at or
	/// below the first guide with faceTo -1. That guide can be the reference guide itself.
	/// </summary>
	private void addShootingGuides(){
		laterTime -= Time.deltaTime;
		if(laterTime < 0){
			addShootingTrackball(trans_lineAdd,0.77f * lineLen[GameManager.itemuprate[4]]);
			laterTime = 0.15f;
		}
		for(int n=0;n<trackballList.Count;n++){
			MagicTrackball tb = (MagicTrackball)trackballList[n];
			if(tb == null){
				trackballList.Remove(tb);
			}
		}
		MagicTrackball firstTrackball = null;
		for(int n=0;n<trackballList.Count;n++){
			MagicTrackball tb = (MagicTrackball)trackballList[n];
			if(tb != null){
				if(tb.faceTo == -1){
					firstTrackball = tb;
					break;
				}
			}
		}
		if(firstTrackball != null){
			for(int n=0;n<trackballList.Count;n++){
				MagicTrackball tb = (MagicTrackball)trackballList[n];
				if(tb != null){
					if(tb.transform.position.z<= firstTrackball.transform.position.z){
						this.trackballList.Remove(tb);
						Destroy(tb.gameObject);
						break;
					}
				}
			}
		}
	}
	private bool isAddShootingGuides = false;
	private	ArrayList trackballList;
	public	Transform mtb;
	/// <summary>
	/// Countdown for guides spawned at a wall bounce point.
	/// </summary>
	float timezdDely = 0.2f;
	[HideInInspector]
	public float getTrackballHitScale;
	/// <summary>
	/// Places the guide at the parent's x and z and 0.3 above the muzzle height. Grape shots get
	/// Type2, and parenting makes it follow the parent.
	/// </summary>
	private void addShootingTrackball(Transform parentTrans,float lifeTime){
		Vector3 pos = parentTrans.position;
		Vector3 bpos = new Vector3(pos.x,gunmuzzle_pos.y + 0.3f, pos.z);
		Transform other = (Transform)Instantiate(mtb,bpos,Quaternion.identity);
		MagicTrackball trackball = other.GetComponent<MagicTrackball>();
		if(GameManager.instance.getShootJtype() == Jelly.TYPE_ID.MagicGrapes_葡萄){
			trackball.m_type = MagicTrackball.Type.Type2;
		}else{
			trackball.m_type = MagicTrackball.Type.Type1;
		}
		trackball.lifeTime = lifeTime;
		trackball.setColor(GameManager.instance.getShootJtype());
		other.parent = parentTrans;
		trackballList.Add(trackball);
	}
	public void setTrackballColor(Jelly.TYPE_ID type){
		for(int n=0;n<trackballList.Count;n++){
			MagicTrackball tb = (MagicTrackball)trackballList[n];
			tb.setColor(type);
		}
	}
	private bool isRotate;
	/// <summary>
	/// While true, toSetGunShoot refuses to shoot; RotateTo2 clears it.
	/// </summary>
	private bool isTurnGun;
	private float targetTurnAngle;
	private float gunAngle;
	public bool isTurn(){
		return isTurnGun;
	}
	public void toTurn(){
		GameManager.instance.changeJellyColor ();
	}
	/// <summary>
	/// Moves gunAngle toward targetTurnAngle at 800 degrees per second and asks the manager to
	/// swing jellies by the same step. When the angle is reached it clears the turn, toggles
	/// isRotate and zeroes the target. Returns true only when no turn is active or there is no
	/// manager.
	/// </summary>
	private bool RotateTo2(){
		if(GameManager.instance != null){
			if(!isTurnGun){
				return true;
			}
			Vector3 euler = transform.eulerAngles;
			gunAngle = Mathf.MoveTowards(gunAngle, targetTurnAngle, 800 * Time.deltaTime);
			euler.y = gunAngle;
			transform.eulerAngles = new Vector3(euler.x,euler.y,euler.z);
			if(euler.y != targetTurnAngle){
				GameManager.instance.roundJellytoGun(this,800 * Time.deltaTime);
			}else{
				isTurnGun = false;
				isRotate = !isRotate;
				targetTurnAngle = 0;
			}
			return false;
		}
		return true;
	}
	/// <summary>
	/// Yaw faces away from the target, tilt is kept. With θ = atan(dx/|dz|), each point is (x1 +
	/// r·sinθ, z1 − r·cosθ) on the -z side. Example: gun at origin, target (1, _, -1): θ = 45°, and
	/// with r = s_far 0.7 the point is about (0.495, _, -0.495).
	/// </summary>
	private void RotateTo(){
			Vector3 pos = GameManager.instance.getShootPos();
			trans_lineAddRotateTo(pos);
			Vector3 tempv = transform.eulerAngles;
			transform.LookAt(pos);
			Vector3 tempv2 = transform.eulerAngles;
			transform.eulerAngles = new Vector3(tempv.x,tempv2.y-180,tempv.z);
			float x1 = this.transform.position.x;
			float z1 = this.transform.position.z;
			float x2 = pos.x;
			float z2 = pos.z;
			float gunn_moveposx = Mathf.Sin(Mathf.Atan((x2 - x1) / Mathf.Abs(z2 - z1))) * far + x1;
			float gunn_moveposz = z1 - Mathf.Cos(Mathf.Atan((x2 - x1) / Mathf.Abs(z2 - z1)))*far;
			gunmuzzle_pos = new Vector3(gunn_moveposx,gunmuzzle_pos.y,gunn_moveposz);

			float ssg_moveposx = Mathf.Sin(Mathf.Atan((x2 - x1) / Mathf.Abs(z2 - z1))) * s_far + x1;
			float ssg_moveposz = z1 - Mathf.Cos(Mathf.Atan((x2 - x1) / Mathf.Abs(z2 - z1)))*s_far;
			simulationStayPos = new Vector3 (ssg_moveposx, simulationStayPos.y, ssg_moveposz);
			updateNextShootTrans();
	}
	/// <summary>
	/// Turns only the yaw of the guide spawner, keeping its pitch and roll.
	/// </summary>
	private void trans_lineAddRotateTo(Vector3 pos){
		Vector3 e = trans_lineAdd.eulerAngles;
		trans_lineAdd.LookAt(pos);
		Vector3 e2 = trans_lineAdd.eulerAngles;
		trans_lineAdd.eulerAngles = new Vector3 (e.x, e2.y, e.z);
	}
	public LayerMask layer;
	float far;
	float s_far = 0.7f;
	/// <summary>
	/// Runs only while MagicTrackball.isShow is set. A ray from trans_lineAdd moves nextShootPos to
	/// the hit point; without a hit it keeps its last position. Objects named "lbound" and "rbound"
	/// mark left and right walls.
	/// </summary>
	private void updateNextShootTrans(){
		if(!MagicTrackball.isShow){
			return ;
		}
		int bound = 0;
		Vector3 gunPos = trans_lineAdd.position;
		var hitPos = GameManager.instance.getShootPos();
		RaycastHit hit;;
		Ray ray=new Ray(trans_lineAdd.position,trans_lineAdd.forward);
		if (Physics.Raycast (ray, out hit,4f*lineLen[GameManager.itemuprate[4]], layer)) {//走到左右墙上的话 
			nextShootPos.transform.position = new Vector3(hit.point.x , hit.point.y,hit.point.z);
			if (hit.transform.gameObject.name == "lbound") {
				bound = 1;
			}else if(hit.transform.gameObject.name == "rbound") {
				bound =2;
			}
		}
		
		// Mirrors the target across the wall. Example: gun x 0, target x 1 and a left wall give xd
		// 2 and a mirrored x of -1. If nextShootPos is 1.5 across and 2 ahead of the gun, end x is
		// -1 + 1.5 = 0.5 and end z is the target z minus 2.
		float xd = Mathf.Abs(hitPos.x - gunPos.x) * 2.0f;
		Vector3 hitPointPos = new Vector3(hitPos.x + (bound == 1 ?- xd :xd),hitPos.y,hitPos.z);
		float a = Mathf.Abs(this.transform.position.x - nextShootPos.transform.position.x);
		float b = Mathf.Abs(this.transform.position.z - nextShootPos.transform.position.z);
		Vector3 end = new Vector3(hitPointPos.x + (bound == 1? a:-a),hitPointPos.y,hitPointPos.z - b);
		Vector3 ee = nextShootPos.transform.eulerAngles;
		nextShootPos.transform.LookAt(end);
		Vector3 ee2 = nextShootPos.transform.eulerAngles;
		nextShootPos.transform.eulerAngles = new Vector3(ee.x,ee2.y,ee.z);

	

			// Bounce guides appear every 0.15 s, and only when a wall was hit.
			if (bound != 0) {
				timezdDely -= Time.deltaTime;
				if (timezdDely < 0) {
					addShootingTrackball (nextShootPos.transform, getTrackballHitScale);
					timezdDely = 0.15f;
				}
			}
	}
}
