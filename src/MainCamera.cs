/*
 * Drives the main camera through a state machine that other scripts reach through the static
 * instance. In BEGIN, Update waits for loading and teaching to finish and starts GameBegin. When
 * GameBegin reports done, it runs teaching or events chosen by RankData.rank and marks the intro
 * finished. startMove enters GAMEWIN with slowed time, and resCamera or resCameraNow end it by
 * restoring time scale 1 and fixed step 0.02. startMoveWonderful sets a 0.03 second Wonderful
 * state that restores the same values; lastPos and lastRot from Start are the home pose.
 */
using UnityEngine;

[AddComponentMenu("MyGame/MainCamera")]
public class MainCamera : MonoBehaviour {
	public static MainCamera instance;
	public GameObject winObj;

	GameObject LookAtTarget;
	public enum State {
		BEGIN,GAMEWIN,STOP,Wonderful
	}
	private Vector3 lastPos;
	private Vector3 lastRot;
	//------------------游戏开始动画
	public GameObject[] beginLookobj;
	public Transform[] beginpos;
	/// <summary>
	/// Intro steps: 0 starts GameBegin and jumps to 3, 1 waits and then tweens home, 2 snaps when
	/// close, 3 waits for GameBegin, and 4 means done, which isBeginOver checks.
	/// </summary>
	int beginSt;
	float delayTime;
	//------------------游戏开始动画END
	public State m_state;
	float speed = 40f;
	float spIndex = 2f;
	private float snaketime;
	// Use this for initialization
	void Start () {
		instance = this;
		lastPos = transform.position;
		lastRot = transform.eulerAngles;
	}
	
	public void startMove(GameObject g) {
		m_state = State.GAMEWIN;
		// At 60 fps, 45 × deltaTime ≈ 0.75, so the time scale becomes (1 − 0.75) / 2 ≈ 0.125. The
		// slow-down applies only from normal speed; a second call keeps the current scale.
		float deltaTime2 = 45f*Time.deltaTime;
		float num = Time.timeScale;
		if (Time.timeScale == 1f) {
			Time.timeScale -= deltaTime2;
			Time.timeScale /= 2f;
			num = Time.timeScale / 1f;
		}
		// Physics steps shrink by the same factor, but only from the default 0.02; if time was
		// already slowed, num keeps the current time scale.
		if (Time.fixedDeltaTime == 0.02f) {
			Time.fixedDeltaTime = 0.02f * num;
		}
		LookAtTarget = g;
		speed = 100f;
		GameUi.instance.toShowWinEff ();
		JellysData.instance.playSound(JellysData.instance.a_lastpush);
        GameManager.instance.isGameWin = true;
	}

	public void startMoveWonderful(float timeScale) {
		// The shot effect is added only when entering Wonderful, not on repeat calls; in time mode
		// the state is left unchanged.
		if (this.m_state != State.Wonderful) {
			GameManager.instance.addLastShootFX();
		}
		if (RankData.instance.gamemode == RankData.GameMode.TimeMode) {
			return;
		}
		m_state = State.Wonderful;
		delayTime = 0.03f;
	}

	public float getWonderfulDelay() {
		if (this.m_state == State.GAMEWIN) {
			// During GAMEWIN the delay grows as time slows: a time scale of 0.125 gives 0.875.
			return 1f - Time.timeScale;
		}
		return 0f;
	}

	public bool isSlowMove() {
		return this.m_state == State.GAMEWIN;
	}

	public void resCamera() {
		if (m_state != State.GAMEWIN) {
			return ;
		}
		m_state = State.STOP;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		GameUi.instance.leaveWinEff ();
        this.LookAtTarget = null;
        GameUi.instance.setItemUiShow(true);
		GameUi.instance.setItemPriceNoShow ();
	}

    public void downCamera()
    {
        Vector3 downPos = new Vector3(-0.02695853f, 4.599281f, 10.35821f);
        Vector3 downRot = new Vector3(21.17178f, 180.5544f, 0.06203628f);
        iTween.moveTo(gameObject, 1f, 0f, downPos);
        iTween.rotateTo(gameObject, 1f, 0f, downRot);
    }

	/// <summary>
	/// Unlike resCamera, this snaps straight back to lastPos and lastRot, clears isGameWin and
	/// shows a mark at the shot jelly if there is one.
	/// </summary>
	public void resCameraNow() {
		if (this.m_state != State.GAMEWIN) {
			return ;
		}
		if (GameManager.instance.m_getShootJelly != null) {
			JellysData.instance.set_techniqueShootMark ("真可惜!", GameManager.instance.m_getShootJelly.transform.position);
		}
		m_state = State.STOP;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		transform.position = lastPos;
		transform.eulerAngles = lastRot;
		GameUi.instance.leaveWinEff ();
		this.LookAtTarget = null;
		GameUi.instance.setItemUiShow(true);
        GameManager.instance.isGameWin = false;
    }

    public void backCamera()
    {
        iTween.moveTo(gameObject, 0.5f, 0f, lastPos);
        iTween.rotateTo(gameObject, 0.5f, 0f, lastRot);
    }
	
	// Update is called once per frame
	void Update () {
		switch (this.m_state) {
			case State.BEGIN:
				UpdateBegin();
			    break;
			case State.GAMEWIN:
			    break;
			case State.Wonderful:
				delayTime -= Time.deltaTime;
				if(delayTime < 0) {
					m_state = State.STOP;
					Time.timeScale = 1f;
					Time.fixedDeltaTime = 0.02f;
				}
				break;
		}
		// While snaketime is positive, toShake refuses new shakes.
		if (snaketime > 0f) {
			snaketime-=Time.deltaTime;
		}
	}
	float delyTime = 0.6f;
	void UpdateBegin() {
		// The intro pauses while the loading screen or a teaching step is showing.
		if (Loading.instance.isShow()) {
			return ;
		}
		if (newTeaching.instance.isTeaching()) {
			return ;
		}
		switch (beginSt) {
			case 0:
				beginSt = 3;
				GameBegin.instance.toStart();
			    break;
			case 1:
				delyTime -= Time.deltaTime;
				if(delyTime < 0) {
					iTween.moveTo(gameObject,2f,0f,lastPos);
					iTween.rotateTo(gameObject,2f,0f,lastRot);
					delyTime = 1f;
					beginSt = 2;
				}
				break;
			case 2:
				Vector3 mypos = transform.position;
				Vector3 targetpos = lastPos;
				float dis = Vector3.Distance(transform.position,lastPos);
				if(dis < 0.05f ) {
					transform.position = lastPos;
					transform.eulerAngles = lastRot;
					beginSt = 3;
				}
				break;
			case 3:
				// This runs once: beginSt moves to 4, so isBeginOver turns true and this case is
				// not entered again.
				if(GameBegin.instance.isOver()) {
					beginSt = 4;
					if(RankData.rank == 0) {
						if(GameManager.gamelv == 0) {
							GameManager.gamelv = 1;
							Mainmenu.setUserLevel(1);
							PlayerPrefs.SetInt("gamelv",GameManager.gamelv);
						}
						newTeaching.instance.showTeaching(67);
					}else if(RankData.rank == 1) {
						if(GameManager.teachingMark[90] && !GameManager.teachingMark[96]) {
							newTeaching.instance.showTeaching(96);
						}
					}else if(RankData.rank == 2) {
						SpecialEvent.instance.init(1,true);
					}else if(RankData.rank == 4) {
						newTeaching.instance.showTeaching(68);
					}else if(RankData.rank == 10) {
						SpecialEvent.instance.init(1,false);
					}else if(RankData.rank == 14) {
						newTeaching.instance.showTeaching(16);
					}else if(RankData.rank == 6) {
					}else if(RankData.rank == 7) {
						newTeaching.instance.showTeaching(70);
					}else if(RankData.rank == 8) {
					}else if(RankData.rank == 12) {
						newTeaching.instance.showTeaching(28);
					}else if(RankData.rank == 3) {
						SpecialEvent.instance.init(2,true);
					}else if(RankData.rank == 43) {
					}else if(RankData.rank == 5) {
						newTeaching.instance.showTeaching(33);
					}else if(RankData.rank == 8) {
						newTeaching.instance.showTeaching(35);
					}else if(RankData.rank == 27) {
						newTeaching.instance.showTeaching(20);
						// Rank 27 marks every isopeneditem entry as opened and saves each one as a
						// string under isopeneditem plus its index.
						for(int i=0;i<GameManager.isopeneditem.Length;i++) {
							GameManager.isopeneditem[i] = true;
							PlayerPrefs.SetString("isopeneditem"+i,GameManager.isopeneditem[i].ToString());
						}
					}else if(RankData.rank == 66) {
						newTeaching.instance.showTeaching(45);
					}else if(RankData.rank == 19) {
						newTeaching.instance.showTeaching(46);
					}else if(RankData.rank == 85) {
					}else if(RankData.rank == 24) {
					}else if(RankData.rank == 54) {
					}else if(RankData.rank == 70) {
						newTeaching.instance.showTeaching(47);
					}else if(RankData.rank == 36) {
					}else if(RankData.rank == 30) {
					}
					// Any rank with masterRank of 0 or more also gets teaching 69, after the
					// rank-specific one.
					if(RankData.masterRank >= 0) {
						newTeaching.instance.showTeaching(69);
					}
					if(!newTeaching.instance.isTeaching()) {
					}
				}
			    break;
		}
	}
	public bool isBeginOver() {
		return beginSt == 4;
	}

	/// <summary>
	/// margin is the shake amplitude on all three axes.
	/// </summary>
	public void toShake(float time, float delay, float margin) {
		if (snaketime > 0) {
			return ;
		}
		snaketime = time;
		iTween.shake (gameObject, time, delay, new Vector3(margin,margin,margin));
	}

	void UpdateGameWin () {
		if (this.LookAtTarget != null) {
			Vector3 position = this.LookAtTarget.transform.position;
			Vector3 eulerAngles = base.transform.eulerAngles;
			base.transform.LookAt (position);
			Vector3 eulerAngles2 = base.transform.eulerAngles;
			position = -this.LookAtTarget.rigidbody.velocity / 4f;
			iTween.moveToUpdate(gameObject,0.01f,new Vector3(transform.position.x,3f,transform.position.z));
		}
	}

    void OnDrawGizmos()
    {
    }


}
