/*
 * Drives a brush object that pops out of a host jelly and is run each frame by a state machine
 * held in st. In one mode it marks one brushable jelly, waits, replaces or removes it, then
 * returns to the host and shrinks away. In the other mode it flies to a fixed point and respawns
 * its effect there every two seconds. The toOut overloads set the spawn tween and the starting
 * state (0 or 10), and Update advances st from there. If the host is destroyed at any point, the
 * brush spawns the die effect and destroys itself.
 */
using UnityEngine;

public class Airbrush : MonoBehaviour {
    GameObject yezi;
    Vector3 lastPos;
    Vector3 targetPos;
    Vector3 offsetPos;
    Jelly targetJelly;
    GameObject hostJelly;
    int st;
    float delay;
    public Transform trans_brushfx;
    void Start(){
        // The child named yezi must exist: Find returns null otherwise, and reading .gameObject
        // from it throws.
        yezi = transform.Find("yezi").gameObject;
    }

    /// <summary>
    /// Places the brush at the host at zero scale and tweens it 2 units up and to 0.6 scale; state
    /// 0 waits for that scale. This overload leaves offsetPos unchanged, so state 3 returns to
    /// whatever offset was set before, which is zero on a fresh component.
    /// </summary>
    public void toOut(float delay,GameObject hostJelly){
        this.hostJelly = hostJelly;
        lastPos = transform.position = hostJelly.transform.position;
        transform.localScale = Vector3.zero;
        iTween.moveTo(gameObject,0.5f,delay,lastPos+new Vector3(0,2,0));
        iTween.scaleTo(gameObject,0.5f,delay,0.6f,0.6f,0.6f);
        st = 0;
    }
    public void toOut(float delay,GameObject hostJelly,Vector3 offsetPos){
        this.offsetPos = offsetPos;
        this.hostJelly = hostJelly;
        lastPos = transform.position = hostJelly.transform.position;
        transform.localScale = Vector3.zero;
        iTween.moveTo(gameObject,0.5f,delay,lastPos+offsetPos);
        iTween.scaleTo(gameObject,0.5f,delay,0.6f,0.6f,0.6f);
        st = 0;
    }
    /// <summary>
    /// State 10 sends the brush to targetPos once it has grown, instead of seeking a jelly; this
    /// path loops between states 11 and 12 and never reaches the shrink states.
    /// </summary>
    public void toOut(float delay,GameObject hostJelly,Vector3 targetPos,Vector3 offsetPos){
        this.offsetPos = offsetPos;
        this.hostJelly = hostJelly;
        lastPos = transform.position = hostJelly.transform.position;
        transform.localScale = Vector3.zero;
        iTween.moveTo(gameObject,0.5f,delay,lastPos+offsetPos);
        iTween.scaleTo(gameObject,0.5f,delay,0.6f,0.6f,0.6f);
        this.targetPos = targetPos;
        st = 10;
    }
    public bool isTarget(){
        return transform.position == targetPos;
    }
	void Update () {
        // Spins the yezi child at 1000 degrees per second in every state.
        yezi.transform.localEulerAngles += new Vector3(0,1000 * Time.deltaTime,0);
        // Checked before the switch, so every state stops, even with tweens in flight, once the
        // host is gone.
        if(hostJelly == null){
            Instantiate(JellysData.instance.trans_MonitorsDieFX,transform.position,Quaternion.identity);
            Destroy(gameObject);
            return;
        }
        switch(st){
            case 10:
                // Exact equality with the tween's final scale, so this fires only once scaleTo has
                // finished.
                if(transform.localScale == new Vector3(0.6f,0.6f,0.6f)){
                    iTween.moveTo(gameObject,0.5f,0f,targetPos);
                    st = 11;
                }
            break;
            case 11:
                if(transform.position == targetPos){
                    Instantiate(trans_brushfx,transform.position,Quaternion.identity);
                    st = 12;
                    delay = 2;
                }
            break;
            case 12:
                delay -= Time.deltaTime;
                if(delay <= 0){
                    // Every 2 seconds the tween is stopped and the position snapped to targetPos,
                    // so state 11 sees an exact match and spawns the effect again.
                    delay = 2;
                    iTween.stop(gameObject);
                    transform.position = targetPos;
                    st = 11;
                }
            break;
            case 0:
                if(transform.localScale == new Vector3(0.6f,0.6f,0.6f)){
                    // When no brushable jelly is returned, state 1 goes straight to state 3 and
                    // the brush heads home.
                    targetJelly = JellysData.instance.getCanBrushJellys();
                    st = 1;
                }
            break;
            case 1:
                if(targetJelly != null){
                    Vector3 TargetPos = targetJelly.transform.position + new Vector3(0,2,0);
                    // Tags the jelly while it is being brushed; state 3 clears the tag again.
                    targetJelly.specialTags = "airbrushj";
                    // moveToUpdate is called each frame toward a point 2 units above the jelly, so
                    // the brush follows a moving jelly; arrival means within 0.1 units.
                    iTween.moveToUpdate(gameObject,0.1f,TargetPos);

                    float length = Vector3.Distance(transform.position,TargetPos);
                    if(length < 0.1f){
                        Instantiate(trans_brushfx,transform.position,Quaternion.identity);
                        delay = 1;
                        st = 2;
                    }
                }else{
                    st = 3;
                }
            break;
            case 2:
				delay -= Time.deltaTime;
				// A jelly destroyed during the 1-second wait skips the replacement and sends the
				// brush back to the host.
				if(targetJelly == null) {
					st = 3;
				} else {
					if (delay < 0) {
						// Without isHaveImp, a jelly of the type GameManager maps from m_type is
						// added at the same spot; in either case the brushed jelly is removed from
						// the list.
						if (!targetJelly.isHaveImp) {
							JellysData.instance.addJellyToScene (GameManager.instance.getNewM_JellyType (targetJelly.m_type), targetJelly.transform.position);
						}
						JellysData.instance.removeListJelly (targetJelly);
						st = 3;
					}
				}
            break;
            case 3:
                if(targetJelly != null){
                    targetJelly.specialTags = string.Empty;
                }
                // Follows the host position plus offsetPos each frame. Once within 0.1 it shrinks
                // into the host over 0.3 seconds, and state 4 destroys the brush when that time
                // has run out.
                Vector3 targetposnew = hostJelly.transform.position + offsetPos;
                iTween.moveToUpdate(gameObject,0.1f,targetposnew);

                float lengthnew = Vector3.Distance(transform.position,targetposnew);
                if(lengthnew < 0.1f){
                    st = 4;
                    delay = 0.3f;
                    // 合起画笔刷
                    iTween.moveTo(gameObject,0.3f,0f,hostJelly.transform.position);
                    iTween.scaleTo(gameObject,0.3f,0f,Vector3.zero);
                }
            break;
            case 4:
                delay -= Time.deltaTime;
                if(delay < 0){
                    Destroy(gameObject);
                }
            break;
        }
	}
}
