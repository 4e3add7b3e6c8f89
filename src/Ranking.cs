/*
 * Shows a ten-card score ladder in which the last card holds the player's best score for the
 * current level. The other cards get scores scaled down from the level's maxStarScore. init works
 * out the slot the player overtakes and the final places, then shows the old numbering with the
 * player's crown and place hidden. Update then slides the player card left to that slot and
 * scrolls the panel to keep it in view. Each card the player passes moves one slot right with a
 * squash, then fades its place label out and back in with the new number.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu ("MyGame/GameUi/Ranking")]
public class Ranking : MonoBehaviour  {
	private UILabel[] rankname;
	private UILabel[] rankscore;
	private UILabel[] rankPlace;
	private GameObject[] rankObj;
	private UISprite[] imperialCrown;
	/// <summary>
	/// Per-card fade state: 0 idle, 1 fading out, 2 fading in, 3 done.
	/// </summary>
	private int[] isCrownAni;
	
	private string[] playernames={"莫咕","卡卡","球球","乐宝","方方","文文","宝宝","明明","果果","我"};
	private int[] score;
	private int[] place;
	private float[] posx;
	private System.Collections.ArrayList list_moveID;
	private string[] imperialCrownLv={"皇冠","银皇冠","铜皇冠",string.Empty};
	
	public Transform trans_LeadFX;
	private RankMoveObj leadMoveObj;
	private RankMoveObj[] otherMoveObj;
	private float delay;
	private int getLeadPlace;
	
	/// <summary>
	/// Slots are 140 apart from -1010. The card whose name matches the marker string uses 143
	/// spacing, and so does the next card when there is one. With the marker last, card 9 sits at
	/// -1010+143*9=277 instead of 250.
	/// </summary>
	private void setPosx(){
		float start=-1010;
		for(int i=0;i<posx.Length;i++){
			posx[i]=start+140*i;
			if(i==0){
				if(playernames[i].CompareTo("我")==0){
					posx[i+1]=start+143*(i+1);
				}
			}else if(i>=9){
				if(playernames[i].CompareTo("我")==0){
					posx[i]=start+143*(i);
				}
			}else if(playernames[i].CompareTo("我")==0){
				posx[i]=start+143*(i);
				posx[i+1]=start+143*(i+1);
			}
		}		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void init(){
		delay=0.5f;
		int num=10;
		list_moveID=new System.Collections.ArrayList();
		rankname=new UILabel[num];
		rankscore=new UILabel[num];
		rankPlace=new UILabel[num];
		score=new int[num];
		place=new int[num];
		posx=new float[num];
		isCrownAni=new int[num];
		imperialCrown=new UISprite[num];
		otherMoveObj=new RankMoveObj[num-1];
		
		setPosx();
		rankObj=new GameObject[num];
		for(int i=0;i<num;i++){
			//to set rankObj
			rankObj[i]=this.transform.Find("rank"+i).gameObject;
			rankObj[i].transform.localPosition=new Vector3(posx[i],-541,0);
			//to set place;
			place[i]=i;
			rankPlace[i]=transform.Find("rank"+i+"/place").GetComponent<UILabel>();
			rankPlace[i].text=""+(i+1);
			//to find imperialCrown
			imperialCrown[i]=transform.Find("rank"+i+"/crown").GetComponent<UISprite>();
			imperialCrown[i].enabled=false;
			//to set name;
			rankname[i]=transform.Find("rank"+i+"/name").GetComponent<UILabel>();
			rankname[i].text=playernames[i];
			//to set score and find componment;
			int sorce=(int)(RankData.instance.m_关卡数[RankData.rank].maxStarScore*(1-0.02f*i));
			score[i]=sorce;
			rankscore[i]=transform.Find("rank"+i+"/score").GetComponent<UILabel>();
			rankscore[i].text=""+score[i];
		}
		//set player score
		score[num-1]=GameManager.rankHighScore[RankData.rank];
		rankscore[num-1].text=""+score[num-1];
		
		//find getLeadPlace
		getLeadPlace=score.Length-1;
		for(int i=score.Length-1;i>=0;i--){
			if(score[score.Length-1]>score[i]){
				getLeadPlace=i;
			}
		}
		if(getLeadPlace==0){
			Huodong.updateReceiveHuoDong(14,1);
		}
		// The player takes that place and everyone from it down shifts one lower. In the example,
		// cards 2 to 8 get places 3 to 9 and the player gets 2.
		int p=place[getLeadPlace];
		for(int i=getLeadPlace ;i<score.Length-1;i++){
			place[i]+=1;
		}
		place[score.Length-1]=p;

		for(int i=0;i<num;i++){
			// Shifted cards still show their old number until they are overtaken. Crowns go to
			// places 0 to 2, and the player's crown and place start invisible.
			int p2=(place[i]>getLeadPlace)?(place[i]-1):(place[i]);;
			rankPlace[i].text=""+(p2+1);
			if(place[i]<3){
				imperialCrown[i].enabled=true;
				imperialCrown[i].spriteName=imperialCrownLv[p2];
			}
			if(getLeadPlace==place[i]){
				imperialCrown[i].alpha=0;
				rankPlace[i].alpha=0;
			}
		}
	}
	

	
	// Update is called once per frame
	void Update () {
		if(delay>0){
			delay-=Time.deltaTime;
		}else{
			// After the 0.5 second delay, the player card heads for the overtaken card's position
			// at 500 units per second.
			if(leadMoveObj==null){
				leadMoveObj=new RankMoveObj(rankObj[rankObj.Length-1],rankObj[getLeadPlace].transform.localPosition);
			}else{
				leadMoveObj.update(true);
				// While the player card is left of -280 and still moving, the whole panel scrolls
				// right at the same speed to keep it on screen.
				if(leadMoveObj.isMoveBorder()&&!leadMoveObj.isStop()){
					gameObject.transform.localPosition+=new Vector3(500*Time.deltaTime,0,0);
				}else if(leadMoveObj.isStop()){
					if(isCrownAni[isCrownAni.Length-1]==0){
						isCrownAni[isCrownAni.Length-1]=2;
						if(imperialCrown[isCrownAni.Length-1].enabled){
							Transform fx=(Transform)Instantiate(trans_LeadFX);
							fx.parent=rankObj[rankObj.Length-1].transform;
							fx.localScale=new Vector3(1,1,1);
							fx.localPosition=imperialCrown[isCrownAni.Length-1].transform.localPosition;
						} 
					}
				}
			}
			

			
			for(int i=0;i<rankObj.Length-1;i++){
				float dis=Vector3.Distance(rankObj[i].transform.localPosition,rankObj[rankObj.Length-1].transform.localPosition);
				// A rival starts its one-slot shift once when the player card comes within 10
				// units. Only cards with a place after the lead slot get the fade and renumber.
				if(dis<10&&otherMoveObj[i]==null){
					otherMoveObj[i]=new RankMoveObj(rankObj[i],rankObj[i].transform.localPosition+new Vector3(140,0,0));
					if(place[i]>getLeadPlace){
						isCrownAni[i]=1;
					}
				}
				if(otherMoveObj[i]!=null){
					otherMoveObj[i].update(false);
				}
			}
		}	
		
		for(int i=0;i<isCrownAni.Length;i++){
			if(isCrownAni[i]==1){
				imperialCrown[i].alpha-=2*Time.deltaTime;
				rankPlace[i].alpha-=2*Time.deltaTime;
				if(imperialCrown[i].alpha<=0){
					imperialCrown[i].alpha=0;
					rankPlace[i].alpha=0;
					rankPlace[i].text=""+(place[i]+1);
					isCrownAni[i]=2;
					if(imperialCrown[i].enabled){
						imperialCrown[i].spriteName=imperialCrownLv[place[i]];
					}
				}
			}else if(isCrownAni[i]==2){
				imperialCrown[i].alpha+=2*Time.deltaTime;
				rankPlace[i].alpha+=2*Time.deltaTime;
				if(imperialCrown[i].alpha>=1){
					rankPlace[i].alpha=1;
					imperialCrown[i].alpha=1;
					isCrownAni[i]=3;	
				}
			}
		}
	}
	/// <summary>
	/// Moves one card in x toward a fixed target at 500 units per second and snaps onto it once
	/// reached or passed. For the lead card, isStop becomes true once it is snapped.
	/// </summary>
	private class RankMoveObj{
		private GameObject RankObj;
		private Vector3 target;
		private float scaleFlame;
		private int st;
		public RankMoveObj(GameObject obj,Vector3 target){
			this.target=new Vector3(target.x,target.y,target.z);
			RankObj=obj;st=0;
			scaleFlame=1;
		}
		public void update(bool isLead){
			if(isLead){
				if(RankObj.transform.localPosition.x>target.x){
					RankObj.transform.localPosition-=new Vector3(500*Time.deltaTime,0,0);
				}else{
					RankObj.transform.localPosition=target;
				}
			}else{
				if(RankObj.transform.localPosition.x<target.x){
					RankObj.transform.localPosition+=new Vector3(500*Time.deltaTime,0,0);
				}else{
					RankObj.transform.localPosition=target;
				}
				// Non-lead cards squash in x from 1 to 0 and back to 1 at 5 per second, a 0.4
				// second flip, then stay at 1.
				switch(st){
					case 0:
						scaleFlame=Mathf.MoveTowards(scaleFlame,0,5*Time.deltaTime);
						if(scaleFlame==0){st=1;}
						break;
					case 1:
						scaleFlame=Mathf.MoveTowards(scaleFlame,1,5*Time.deltaTime);
						if(scaleFlame==1){st=2;}
						break;
				}
				RankObj.transform.localScale=new Vector3(scaleFlame,1,1);
			}
		}
		public bool isMoveBorder(){
			return (RankObj.transform.localPosition.x < -280);
			
		}
		public bool isStop(){
			return RankObj.transform.localPosition==target;
		}
	}
}
