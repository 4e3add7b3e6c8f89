/*
 * Drives one level-select button: it labels the level, picks a visual variant (normal, unlimited,
 * masters or boss), sets locked or unlocked looks, and turns a click into a delayed scene load.
 * The caller must run setRankID before setRb, because setRb reads rankID and text. setRb builds
 * the line clones and caches the child objects that toShowAniButton, clickb and Update use, so
 * those need setRb first. Update watches a boss-locked button for the unlock condition and
 * rebuilds it through setRb. After a click it also counts down and then starts the level.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Rankbutton")]
public class Rankbutton : MonoBehaviour {
	public enum State{
		Ranked,
		Locked,
		Ranking,
		BossLocked,
		UnlimitedLocked,
	}
	public enum rankButtonType{
		Normal,
		Unlimited,
		Masters,
		Boss,
	}
	/// <summary>
	/// Number of "Ornaments/lineN" children (line0 to line(linenum-1)) that setRb hides and
	/// replaces with clones of trans_line[0] and trans_line[1].
	/// </summary>
	public int linenum;
	[HideInInspector]
	public int rankID;
	public State m_state=State.Ranking;
	public rankButtonType m_type;
	private int typeIndex;
	
	private GameObject[] showTypeObj;
	private GameObject[] obj0;
	private GameObject[] obj1;
	
	private GameObject boss;
	private Animator boss_ani;
	private TweenPosition boss_tp;
	
	private Transform[] lines;
	private TextMesh text;
	public Texture[] stTexture;
	
	public Sprite[] texture_rbline;
	public Transform trans_bossleavefx;
	public Transform trans_fxintl;
	[HideInInspector]
	public int rbInRsId;
	
	/// <summary>
	/// Click state: clickb sets 3 and Update resets it to 0 after loading the scene. Cases 0 to 2
	/// do nothing in Update.
	/// </summary>
	private int clickbst=0;
	private float clickFrame;
	private float clickFrame2;
	private Vector3 lastClickPos;
	private Vector3 lastClickPos_sr;
	private Vector3 lastScale;
	private float laterTime;
	[HideInInspector]
	public Transform[] trans_line;
	[HideInInspector]
	public int starnum;
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Dips the active button face and the number label by 0.1 and tweens them back. It then arms a
	/// 1.5 second countdown, so Update loads the level once laterTime drops below zero.
	/// </summary>
	public void clickb(){
		clickbst=3;
		clickFrame=1;
		clickFrame2=1;
		lastScale=transform.localScale;
		lastClickPos=obj0[typeIndex].transform.localPosition;
		iTween.moveTo(obj0[typeIndex],0.5f,0f,lastClickPos-new Vector3(0,0.1f,0));
		iTween.moveTo(obj0[typeIndex],0.5f,0.5f,lastClickPos);
		
		lastClickPos=text.transform.localPosition;
		iTween.moveTo(text.gameObject,0.5f,0f,lastClickPos-new Vector3(0,0.1f,0));
		iTween.moveTo(text.gameObject,0.5f,0.5f,lastClickPos);
		laterTime=1.5f;
	}
	
	/// <summary>
	/// A button blocks repeat clicks while a scene load is pending, unless GameManager.ISDEMO is
	/// set.
	/// </summary>
	public bool isCanClickRank(){
		if(clickbst==0)
			return true;
		return GameManager.ISDEMO;
	}
	
	/// <summary>
	/// Ids of 1000 and up mark masters levels: 1004 shows "M5" and stores rankID 4. Lower ids show
	/// id+1, so 4 shows "5", and use character size 2.
	/// </summary>
	public void setRankID(int rankid){
		text=transform.Find("rankid").GetComponent<TextMesh>();
		rankID=rankid;
		text.text=""+(rankID+1);
		if(rankID>=1000){
			text.text="M"+(rankID-1000+1);
			rankID=rankID-1000;
		}else{
			text.characterSize=2;
		}
	}
	
	/// <summary>
	/// The requested type can be overridden unless it is Masters: fast-mode ids become Unlimited
	/// with their star cost, and boss ids become Boss. The boss check runs second, so it wins if an
	/// id is in both lists.
	/// </summary>
	public void setRb(rankButtonType type,State st){
		m_type=type;m_state=st;
		if(type!=rankButtonType.Masters){
			for (int i=0;i<GameManager.fastModeid.Length;i++){
				if(rankID==GameManager.fastModeid[i]){
					m_type=rankButtonType.Unlimited;
					starnum=GameManager.fastModeOpenStarNum[i];
				}
				
			}
			for (int i=0;i<GameManager.bossrankid.Length;i++){
				if(rankID==GameManager.bossrankid[i]){
					m_type=rankButtonType.Boss;
				}
			}
		}
		// typeIndex selects the child "button0" to "button3" and indexes obj0 and obj1.
		// UnlimitedLocked is never a type, so only these four values occur.
		switch(m_type){
		case rankButtonType.Normal:
			typeIndex=0;
			break;
		case rankButtonType.Unlimited:
			typeIndex=1;
			break;
		case rankButtonType.Masters:
			typeIndex=2;
			break;
		case rankButtonType.Boss:
			typeIndex=3;
			break;
		}
		lines=new Transform[linenum];
		for(int i=0;i<lines.Length;i++){
			lines[i]=transform.Find("Ornaments/line"+i);
			// Each line gets two clones at the original's local pose. The first is shown only when
			// Ranked and the second only when not Ranked. The original is then hidden.
			Transform tran=(Transform)Instantiate(trans_line[0]);
			tran.transform.parent=this.lines[i].transform.parent;
			tran.localPosition=lines[i].localPosition;
			tran.localEulerAngles=lines[i].localEulerAngles;
			tran.localScale=new Vector3(1,1,1);
			tran.gameObject.SetActive(false);
			if(this.m_state==State.Ranked){
				tran.gameObject.SetActive(true);
			}
			tran=(Transform)Instantiate(trans_line[1]);
			tran.transform.parent=lines[i].transform.parent;
			tran.localPosition=lines[i].localPosition;
			tran.localEulerAngles=lines[i].localEulerAngles;
			tran.localScale=new Vector3(1,1,1);
			tran.gameObject.SetActive(true);
			if(this.m_state==State.Ranked){
				tran.gameObject.SetActive(false);
			}
			this.lines[i].gameObject.SetActive(false);
		}
		
		// A mark of 1 at slot 36 or 70 forces BossLocked for that level regardless of the state
		// passed in.
		if(GameManager.bosslockedmark[36]==1 && rankID==36){
			m_state=State.BossLocked;
		}
		if(GameManager.bosslockedmark[70]==1 && rankID==70){
			m_state=State.BossLocked;
		}
		
		showTypeObj=new GameObject[4];
		obj0=new GameObject[4];
		obj1=new GameObject[4];
		boss=transform.Find("Boss").gameObject;
		boss_ani=boss.GetComponent<Animator>();
		// The boss is hidden here on every call, and only the BossLocked case below shows it
		// again.
		boss_ani.SetBool("out",true);
		boss_ani.SetBool("out",false);
		boss_tp=boss.GetComponent<TweenPosition>();
		boss.SetActive(false);
		for(int i=0;i<showTypeObj.Length;i++){
			showTypeObj[i]=transform.Find("button"+i).gameObject;
			obj0[i]=showTypeObj[i].transform.Find("obj0").gameObject;
			obj1[i]=showTypeObj[i].transform.Find("obj1").gameObject;
			showTypeObj[i].SetActive(false);
		}
		showTypeObj[typeIndex].SetActive(true);
		switch(m_state){
		case State.BossLocked:
			// stTexture[1] is the locked look and stTexture[0] the open look. The number label is
			// turned on only for Ranking and Ranked.
			obj0[typeIndex].renderer.material.mainTexture=stTexture[1];
			obj1[typeIndex].renderer.material.mainTexture=stTexture[1];
			boss.SetActive(true);
			break;
		case State.Locked:
			obj0[typeIndex].renderer.material.mainTexture=stTexture[1];
			obj1[typeIndex].renderer.material.mainTexture=stTexture[1];
			break;
		case State.Ranking:
			obj0[typeIndex].renderer.material.mainTexture=stTexture[0];
			obj1[typeIndex].renderer.material.mainTexture=stTexture[0];
			text.gameObject.SetActive(true);
			break;
		case State.Ranked:
			obj0[typeIndex].renderer.material.mainTexture=stTexture[0];
			obj1[typeIndex].renderer.material.mainTexture=stTexture[0];
			text.gameObject.SetActive(true);
			break;
		}
		// A cleared unlimited button is squashed to a quarter height, with its label, star panel
		// and the two named marks hidden. Otherwise the panel shows the star cost and faces the
		// camera.
		if(m_type==rankButtonType.Unlimited){
			GameObject panel=showTypeObj[typeIndex].transform.Find("panel").gameObject;
			if(m_state==State.Ranked){
				GameObject mark1=showTypeObj[typeIndex].transform.Find("_________").gameObject;
				GameObject mark2=showTypeObj[typeIndex].transform.Find("bao zang fa guang").gameObject;
				obj0[typeIndex].renderer.material.mainTexture=stTexture[1];
				obj1[typeIndex].renderer.material.mainTexture=stTexture[1];
				showTypeObj[typeIndex].transform.localScale=new Vector3(1,0.25f,1);
				text.gameObject.SetActive(false);
				panel.SetActive(false);
				mark1.SetActive(false);
				mark2.SetActive(false);
			}else{
				TextMesh starText=showTypeObj[typeIndex].transform.Find("panel/num").GetComponent<TextMesh>();
				starText.text=""+starnum;
				// Only a Ranking button can become UnlimitedLocked, when the player's total stars
				// fall short of starnum. This happens after the texture switch, so the label stays
				// on.
				if(m_state==State.Ranking){
					if(GameManager.getAllStarNum()<starnum){
						m_state=State.UnlimitedLocked;
					}
				}
				obj0[typeIndex].renderer.material.mainTexture=stTexture[0];
				obj1[typeIndex].renderer.material.mainTexture=stTexture[0];
				panel.AddComponent<LookAtCamera>();     
			}
		}
		
		
		if(m_type==rankButtonType.Boss){
			if(m_state==State.Locked){
				// Raises the label 0.3 on locked boss buttons.
				text.transform.localPosition+=new Vector3(0,0.3f,0);
			}
		}
	}
	
	/// <summary>
	/// Intro motion: lines start 2 units low and rise at once, and the button face and label start
	/// 2 low and rise after 0.5 seconds.
	/// </summary>
	public void toShowAniButton(){
		Vector3 add=new Vector3(0,2,0);
		Vector3[] targets=new Vector3[lines.Length];
		for(int i=0;i<lines.Length;i++){
			if(lines[i]!=null){
				targets[i]=lines[i].transform.localPosition;
				lines[i].transform.localPosition=lines[i].transform.localPosition-add;
				iTween.moveTo(lines[i].gameObject,0.5f,0f,targets[i]);	
			}
		}
		Vector3 target_0=obj0[typeIndex].transform.localPosition;
		Vector3 target_1=obj1[typeIndex].transform.localPosition;
		Vector3 target_t=text.transform.localPosition;
		obj0[typeIndex].transform.localPosition=obj0[typeIndex].transform.localPosition-add;
		obj1[typeIndex].transform.localPosition=obj1[typeIndex].transform.localPosition-add;
		text.transform.localPosition=text.transform.localPosition-add;
		iTween.moveTo(obj0[typeIndex],0.5f,0.5f,target_0);
		iTween.moveTo(obj1[typeIndex],0.5f,0.5f,target_1);
		
		iTween.moveTo(text.gameObject,0.5f,0.5f,target_t);
	}
	
	// Update is called once per frame
	void Update () {
		// A visible boss on a button that is now Ranking spawns the leave effect 1 unit above,
		// then swaps back to the button face.
		if(boss.activeSelf){
			if(m_state==State.Ranking){
				Instantiate(trans_bossleavefx,transform.position+new Vector3(0,1,0),Quaternion.identity);
				showTypeObj[typeIndex].SetActive(true);
				boss.SetActive(false);
			}else if(m_state==State.BossLocked){
				AnimatorStateInfo currentBaseState=boss_ani.GetCurrentAnimatorStateInfo(0);
				// While the boss position tween is off, the "out" and "sleep" flags are cleared
				// once the animator has settled in each state. This makes them act as one-shot
				// triggers.
				if(!boss_tp.enabled){
					if(currentBaseState.nameHash==Animator.StringToHash("Base Layer.out") && !boss_ani.IsInTransition(0)){
						boss_ani.SetBool("out",false);
						boss_ani.SetBool("sleep",true);
					}else if(currentBaseState.nameHash==Animator.StringToHash("Base Layer.sleep") && !boss_ani.IsInTransition(0)){
						boss_ani.SetBool("sleep",false);
					}
				}
				// On unlock the mark moves from 1 to 2, the button is rebuilt as Ranking, and the
				// new mark is saved under its own key.
				if(GameManager.isOpenBossLock()){
					if(GameManager.bosslockedmark[36]==1 && rankID==36){
						GameManager.bosslockedmark[36]=2;
						setRb(m_type,State.Ranking);
						PlayerPrefs.SetInt("bosslockedmark36",GameManager.bosslockedmark[36]);
					}else if(GameManager.bosslockedmark[70]==1 && rankID==70){
						GameManager.bosslockedmark[70]=2;
						setRb(m_type,State.Ranking);
						PlayerPrefs.SetInt("bosslockedmark70",GameManager.bosslockedmark[70]);
					}
				}
			}
		}
		
		// laterTime keeps falling every frame, but only clickbst 3 acts on it. Before loading, it
		// saves the current star total as the "last" count.
		laterTime-=Time.deltaTime;
		if(laterTime<0){
			switch(clickbst){
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				CollectStars.lastStarsNum=GameManager.getAllStarNum();
				PlayerPrefs.SetInt("lastStarsNum",CollectStars.lastStarsNum);
				RankData.instance.loadScene();
				clickbst=0;
				GameManager.addTDGAMission("begin");
				break;
			}
		}
	}
}
