/*
 * Flies an effect object toward a target point picked by one of the toStart variants, which set a
 * motion type and arm Update; until one of them is called, Update does nothing. Each frame the
 * object is eased toward the target plus a random sideways offset that decays to zero. Most types
 * destroy the object once it is within 0.1 units. Type 3 never destroys itself, so its owner polls
 * isMoveToTarget and removes it; type 1 is a two-leg flight that ends by calling
 * Cages.instacne.toOpen.
 */
using UnityEngine;

[AddComponentMenu("MyGame/CollectFX")]
public class CollectFX : MonoBehaviour {
	Vector3 target;
	Vector3 target2;
	float yVelocity =5;
	float toTime;
	float randAngle;
	int type;
	float targetup;
	int st;
	float delay = 0;
	bool isCanStart = false;
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Type 3 takes a caller-given easing time; for example, an offset of 0.8 shrinks at 1 per
	/// second and is gone after 0.8 s.
	/// </summary>
	public void toStart(Vector3 target,float time){
		isCanStart = true;
		type = 3;
		this.target = target;
		toTime = time;
		randAngle = Random.Range(-1f,1f);
	}


	/// <summary>
	/// Type 0 is the self-destroying variant, with a random easing time instead of a given one.
	/// </summary>
	public void toStart(Vector3 target){
		isCanStart = true;
		type = 0;
		this.target = target;
		toTime = Random.Range(0.07f,0.12f);
		randAngle = Random.Range(-1f,1f);
	}

	public void toStart_angle(Vector3 target ,float randAngle){
		isCanStart = true;
		type = 0;
		this.target = target;
		toTime = Random.Range(0.07f,0.12f);
		this.randAngle = Random.Range(-randAngle,randAngle);
	}

	/// <summary>
	/// Type 2 works in local space: it places the object at outPos, waits delay seconds, then lets
	/// the offset decay at 100 per second, so an offset of 3 vanishes in 0.03 s.
	/// </summary>
	public void toStart_Local(Vector3 outPos,Vector3 target ,float delay ,float randAngle){
		isCanStart = true;
		type = 2;
		this.delay = delay;
		transform.localPosition = outPos;
		this.target = target;
		toTime = 0.03f;
		this.randAngle = Random.Range(-randAngle,randAngle);
	}

	public void toStart(Vector3 target,Vector3 target2){
		isCanStart = true;
		type = 1;
		this.target = target;
		this.target2 = target2;
		toTime = 0.03f;
		randAngle = Random.Range(-1f,1f);
		// Resetting st restarts the two-leg sequence at its first leg.
		st = 0;
	}

	public bool isMoveToTarget(){
		// Uses the same 0.1-unit arrival test as Update; CollectStars relies on it to detect type
		// 3 arrivals.
		return Vector3.Distance(transform.position,target)<0.1f;
	}

	// Update is called once per frame
	void Update () {
		if(!isCanStart){
			return;
		}
		switch(type){
		case 3:
			randAngle = Mathf.MoveTowards(randAngle,0,Time.deltaTime);
			iTween.moveToUpdate(gameObject,toTime,new Vector3(target.x+randAngle,target.y,target.z));
			float dis3 = Vector3.Distance(transform.position,target);
			if(dis3<0.1f){

			}
			break;
		case 0://由数到指定点的
			randAngle = Mathf.MoveTowards(randAngle,0,Time.deltaTime);
			iTween.moveToUpdate(gameObject,toTime,new Vector3(target.x+randAngle,target.y,target.z));
			float dis = Vector3.Distance(transform.position,target);
			if(dis<0.1f){
				Destroy(gameObject);

			}
			break;
		case 1://由数被收集后
				if(st==0){
					randAngle = Mathf.MoveTowards(randAngle,0,Time.deltaTime);
					// The offset is added to y as well, so this leg approaches diagonally.
					iTween.moveToUpdate(gameObject,toTime,new Vector3(target.x+randAngle,target.y+randAngle,target.z));
					float dis2 = Vector3.Distance(transform.position,target);
					if(dis2<0.1f){
						st = 1;
						// delay is reused as a one-second pause at the first target before the
						// second leg starts.
						delay = 1f;
					}
				}else if(st==1){
					delay -= Time.deltaTime;
					if(delay<0){
						st =2;
						// The orientation is fixed once, as the second leg begins.
						transform.localEulerAngles = new Vector3( 69.44144f ,- 176.8924f ,- 210.3423f );
						// This is a single one-second tween; the next state only polls the
						// distance to target2.
						iTween.moveTo(gameObject,1f,0f,target2);

					}
				}else if(st==2){
					dis3 = Vector3.Distance(transform.position,target2);
					if(dis3<0.1f){
						Destroy(gameObject);
						Cages.instacne.toOpen();
					}
				}

			break;
		case 2:
			delay-=Time.deltaTime;
			if(delay<=0){
				randAngle = Mathf.MoveTowards(randAngle,0,100*Time.deltaTime);
				iTween.moveToUpdate(gameObject,toTime,new Vector3(target.x+randAngle,target.y,target.z));
				// The distance is measured in local space, matching the localPosition set in
				// toStart_Local.
				float dis4 = Vector3.Distance(transform.localPosition,target);
				if(dis4<0.1f){
					Destroy(gameObject);
				}
			}
			break;
		}
	}
}
