/*
 * Plays a short press animation. bePush restarts the offset at 0, and Update moves the object to
 * 0.3 below its rest position at 2 units per second, then back up, taking 0.15 seconds each way.
 */
using UnityEngine;

[AddComponentMenu ("MyGame/GameUi/ItemPush")]
public class ItemPush : MonoBehaviour {
		//0-表示无状态，1-开始被按下，2-开始弹起，3-压到底
		Vector3 	lastPos;

		int 			st;

		float 		y;

		float    	moveposy;

		// Use this for initialization
		void Start () {
				lastPos         = transform.localPosition;

				moveposy        =  Random.Range(-0.1f,-0.2f);
		}

		public void bePush(){
				st = 1;
				y  = 0.0f;
		}

		// Update is called once per frame
		void Update () {
				switch(st){
				case 0:
				break;
				case 3:
				break;
				case 1:
						y        = Mathf.MoveTowards(y,-0.3f,2.0f*Time.deltaTime);
						transform.localPosition = new Vector3(lastPos.x,lastPos.y+y,lastPos.z);
						// MoveTowards lands exactly on its target, so the equality test reliably
						// ends each phase.
						if(y==-0.3f){
								st = 2;
						}
				break;
				case 2:
						y        = Mathf.MoveTowards(y,0,2.0f*Time.deltaTime);
						transform.localPosition = new Vector3(lastPos.x,lastPos.y +y,lastPos.z);
						if(y==0.0f){
								st = 0;
						}
				break;
				}
		}
}
