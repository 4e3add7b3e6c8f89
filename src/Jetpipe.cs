/*
 * Blows jellies sideways from a pipe, using the maxEmission of the child "qi" emitter as its
 * state: 50 means ready. After a blast it drops to 49 and fades to 0 at 50 per second, while a
 * random delay between min_delay and max_delay runs out. When both reach zero, toJet sets it back
 * to 50. A lightning jelly entering the trigger while the jet is active knocks it out for
 * c_outTime seconds, after which toOut restores it.
 */
using UnityEngine;
using System.Collections;
[AddComponentMenu("MyGame/Jetpipe")]

public class Jetpipe : MonoBehaviour {
	private ParticleEmitter pe;
	[HideInInspector]
	public float min_delay;
	[HideInInspector]
	public float max_delay;
	[HideInInspector]
	public  float c_outTime;
	private float outTime=0;
	private float delayTime=0;
	[HideInInspector]
	public bool isLeft=false;
	ArrayList getBeJetJellys=new ArrayList();
	GameObject jet=null;
	public Transform trans_outFX;
	// Use this for initialization
	void Start () {
		pe=transform.Find("qi").GetComponent<ParticleEmitter>();
		jet = transform.Find ("jet").gameObject;
	
	}
	public void toJet(){
		pe.maxEmission=50f;
	}
	// Update is called once per frame
	void Update () {
		if (outTime> 0) {
			//å¦ææ¶å¤±è½¬æ¢:å¦åå»¶æ¶å¤±çæ¶é´
			outTime-=Time.deltaTime;
			return ;
			
		}else{
			toOut();
		}
		//æ¶å¤±åå¹æ¨åè±ç
		if(pe.maxEmission==50f && delayTime==0){
			// Casts 100 units along the pipe's right axis from one unit above it, collecting
			// jellies not already in SHOOTMOVE; zdis holds the z of the last one collected.
			Ray ray=new Ray(transform.position+new Vector3(0,1,0),transform.right);
			RaycastHit[] rhys= Physics.RaycastAll(ray,100f);
			getBeJetJellys=new ArrayList();
			float zdis=0;
			
			foreach(RaycastHit rhy in rhys){
				if(rhy.transform.gameObject.CompareTag("jelly")){
					Jelly j=rhy.transform.gameObject.GetComponent<Jelly>();
					if(j.m_state!=Jelly.State.SHOOTMOVE){
						zdis=j.transform.position.z;
						getBeJetJellys.Add(j);
					}
				}
			}
			if(zdis!=0){
				ArrayList nullStayPos=new ArrayList();
				JellysData.instance.getDesignationStayPos(nullStayPos,zdis);
				if(nullStayPos.Count==0){
					// With no free positions the blast is skipped; emission stays at 50 and
					// delayTime at 0, so it tries again next frame.
					return ;
				}
				// Assumes at least as many free positions as jellies. With isLeft, pairs are taken
				// from the front of both lists, otherwise from the back; for example, two jellies
				// and three positions pair jelly 1 with position 2 and jelly 0 with position 1.
				for(int i=0;i<getBeJetJellys.Count;i++){
					Jelly j;
					Vector3 p;
					if(isLeft){
						j=(Jelly)getBeJetJellys[i];
						p=(Vector3)nullStayPos[i];
					}else{
						j=(Jelly)getBeJetJellys[getBeJetJellys.Count-i-1];
						p=(Vector3)nullStayPos[nullStayPos.Count-i-1];
					}
					
					j.toMoveTarget(p,0.1f);
		
				}
				delayTime= Random.Range(min_delay,max_delay);
				pe.maxEmission--;
			}
		}else{		
			pe.maxEmission= Mathf.MoveTowards(pe.maxEmission,0,50*Time.deltaTime);
		}
		delayTime=Mathf.MoveTowards(delayTime,0,Time.deltaTime);
		if(delayTime==0 && pe.maxEmission==0){
			toJet();
		}
	}
	/// <summary>
	/// æä»æ¶å¤±,jeté§ä¸
	/// </summary>
	void toDisappear(){
		pe.maxEmission=0;
		outTime = c_outTime;
		GameManager.frequency_sceneObstacle++;
		Achievement.updateAchRate (14, GameManager.frequency_sceneObstacle);
		Achievement.updateAchRate (19, GameManager.frequency_sceneObstacle);
		PlayerPrefs.SetInt ("frequency_sceneObstacle", GameManager.frequency_sceneObstacle);
		jet.SetActive (false);
	}
	/// <summary>
	/// æ¶å¤±åºç°
	/// </summary>
	void toOut(){
		// Called every frame once outTime runs out, but acts only while the jet is hidden, so the
		// effect spawns once per knockout.
		if(!jet.activeSelf){
			Transform trans= (Transform)Instantiate(trans_outFX);
			trans.position=transform.position+new Vector3(0,0.7f,0.1f);
			jet.SetActive(true);
			toJet();
		}
	}
		void OnTriggerEnter(Collider other){
			if(other.gameObject.CompareTag("jelly")){
				Jelly j=other.gameObject.GetComponent<Jelly>();
				if(j.m_type==Jelly.TYPE_ID.Lightning_闪电豆){
					if(jet.activeSelf){
						toDisappear();
			
							Destroy(j.gameObject);
							JellysData.instance.addFX_lb(j.transform.position);
					}
				
			
				}
			}
		}
}
