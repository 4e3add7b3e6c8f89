/*
 * Moves a band of clouds along the board's z axis in rows and runs their life cycle. State 0 waits
 * outTime seconds, state 1 is active and movable, and state 2 is gone until enough toAppear calls
 * bring it back. Level data for RankData.rank supplies the delay, start row and return count. Each
 * state change tells all registered IceCloudFX to appear or leave.
 */
using UnityEngine;
using System.Collections;



public class Ice_Clouds : MonoBehaviour
{

		float 												moveIndex;

		float													moveDis;

		int                 					st;

		float												outTime;

		int                 					loseIndex;

		ArrayList                   fx_clouds;


		public static               Ice_Clouds instance;

		void Awake(){
				instance = this;
				fx_clouds = new ArrayList();
		}
	
		// Use this for initialization
		void Start ()
		{
				st               		   = 0;
				init();
		}
		

		private void init(){
				outTime              = RankData.instance.m_关卡数[RankData.rank].m_场景元素[0].outtime;
				moveIndex            = RankData.instance.m_关卡数[RankData.rank].m_场景元素[0].locationy;
				float minTime        = RankData.instance.m_关卡数[RankData.rank].m_场景元素[0].losemintime;
				float maxTime        = RankData.instance.m_关卡数[RankData.rank].m_场景元素[0].losemaxtime;
				loseIndex            = (int)UnityEngine.Random.Range(minTime,maxTime);
				transform.position   =  new Vector3(0.0f,0.6f,-5.8f+JellysData.instance.v_interval*moveIndex);
		}

		public void addClouds(IceCloudFX fx){
				fx_clouds.Add(fx);
		}

		private  void fx_cloudstoAppear(){
				foreach(IceCloudFX fx in fx_clouds){
						fx.toAppear();
				}
		}

		private void fx_cloudstoLeave(){
				foreach(IceCloudFX fx in fx_clouds){
						fx.toLeave();
				}
		}

		public void init(float moveIndex){
				this.moveIndex     		 = moveIndex;
				transform.position   = new Vector3(0.0f,0.6f,-5.8f+JellysData.instance.v_interval*moveIndex);
		}

		public void forwardClouds(){
				if(st!=1){
						return;
				}
				// Each push adds one row more than the last, capped at three: from row 2, three
				// calls give 3, 5, then 8 clamped to 7. init does not reset moveDis.
				if(moveDis<3.0f){
					 moveDis++;
				}
				moveIndex  += moveDis;
				if(moveIndex>7.0f){
						moveIndex = 7.0f;	
				}
				iTween.moveTo(gameObject,2.0f,0.0f,new Vector3(0.0f,0.6f,-5.8f+JellysData.instance.v_interval*moveIndex));
		}

		public void backClouds(int index){
				if(st!=1){
						return;
				}
				moveIndex -= index;
				if(moveIndex<0.0f){
						moveIndex = 0.0f;	
				}
				iTween.moveTo(gameObject,2.0f,0.0f,new Vector3(0.0f,0.6f,-5.8f+JellysData.instance.v_interval*moveIndex));
		}

		public void toAppear(){
				if(st == 2){
						// Each call in state 2 counts down. With loseIndex 2, the third call drops
						// it to -1, reloads the level data and brings the clouds back.
						loseIndex--;
						if(loseIndex<0){
								init();
								st = 1;
								fx_cloudstoAppear();
						}
				}
		}

		public void toLeave(){
				if(st == 2){
							return;
				}
				st 				   = 2;
				fx_cloudstoLeave();
		}
	
		public void updateClouds ()
		{
				switch(st){
						case 0:
								outTime -= Time.deltaTime;
								if(outTime<0.0f){
										st = 1;
										fx_cloudstoAppear();
								}
							break;
						case 1:
								float disV = Vector3.Distance(transform.position,
															                new Vector3(0.0f,0.6f,-5.8f));
								// An exact zero distance holds only once the tween has fully
								// reached row 0, so the clouds leave only after they have finished
								// retreating.
								if(moveIndex<=0&&disV==0.0f){
										st = 2;
										fx_cloudstoLeave();
								}
							break;
						case 2:
								
							break;
				}
		}
}
