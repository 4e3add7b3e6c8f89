/*
 * Plays a win-screen monster that jumps from outPos to a target and then loops an idle motion.
 * init activates one of five child models and starts the Shoot coroutine. Shoot flies the object
 * along an arc, snaps it to the target, picks a looping path by aniID and sets st to 1. From then
 * on, Update adds the spin or squash for some aniID values.
 */
using UnityEngine;
using System.Collections;

public class WinMonsters : MonoBehaviour {

	public enum Type
    {
        red = 0,
        blue = 1,
        green = 2,
        yellow = 3,
        purple = 4,
    }

    Type type;
    int st;
	int aniID;
    GameObject[] monster;
    //延迟
    float delay;

    bool move = true;                                   //判断是否移动的依据
    Vector3 target;                               		//目标，传入的地点
    float distanceToTarget;                             //初始距离
    float speed = 10;                                   //速度

	// Use this for initialization
	void Start () {
	
	}
    /*
         outPos			输出的位置
         targetPos		要落到的位置
         type			种类
         aniID			动画的ID
     */

    public void init(Vector3 outPos, Vector3 targetPos, Type type,int aniID)
    {
        transform.position = outPos;
		this.aniID = aniID;
        monster = new GameObject[5];
        for (int i = 0; i < monster.Length; i++)
        {
            // The children must be named obj0 to obj4; each is set to its win-jump animation and
            // hidden before the chosen one is shown.
            monster[i] = transform.Find("obj" + i).gameObject;
            MonstersAni ani = monster[i].GetComponent<MonstersAni>();
            ani.init();
            ani.toJumpWin();
            monster[i].SetActive(false);
        }

        monster[getID(type)].SetActive(true);
		
        this.type=type;
		st=0;
        toJump(targetPos);
    }
    /// <summary>
    /// The child index does not follow the enum values; red, which is 0 in the enum, maps to obj4.
    /// </summary>
    int getID(Type type)
    {
        switch (type)
        {
            case Type.blue: return 0;
            case Type.yellow: return 1;
            case Type.green: return 2;
            case Type.purple: return 3;
            case Type.red: return 4;
            default: return 0;
        }
    }
    public bool isJumpOver()
    {
        return st == 1;
    }
	// Update is called once per frame
	void Update () {
        if (st == 1)
        {
            switch (aniID)
            {
                // Spins about Y at 500 degrees per second, so starting from 0 it passes 350 after
                // about 0.7 seconds, then resets and pauses 0.4 seconds. delay starts at 0, so the
                // first spin begins at once.
                case 5://旋转走动
                    if (delay > 0)
                    {
                        delay -= Time.deltaTime;
                    }
                    else
                    {
                        transform.eulerAngles += new Vector3(0, 500, 0) * Time.deltaTime;
                        if (transform.eulerAngles.y > 350)
                        {
                            delay = 0.4f;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                    }
                    break;
                case 3://旋转最后
                    if (delay > 0)
                    {
                        delay -= Time.deltaTime;
                    }
                    else
                    {
                        transform.eulerAngles += new Vector3(0, 0, 800) * Time.deltaTime;
                        if (transform.eulerAngles.z > 350)
                        {
                            delay = 0.6f;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                    }
                    break;
                case 4://打伸缩
                    // Queues the squash tweens on each frame in which the position exactly equals
                    // target.
                    if (transform.position == target)
                    {
                        iTween.scaleTo(gameObject, 0.15f,0, new Vector3(1.5f,0.3f,1.5f));
                        iTween.scaleTo(gameObject, 0.15f, 0.15f, new Vector3(0.7f,1.3f,0.7f));
                        iTween.scaleTo(gameObject, 0.15f, 0.45f, new Vector3(1,1,1));
                    }
                    break;
                case 7://水平旋转
                    if (delay > 0)
                    {
                        delay -= Time.deltaTime;
                    }
                    else
                    {
                        transform.eulerAngles -= new Vector3(0, 0, 800) * Time.deltaTime;
                        // eulerAngles reads back in the 0 to 360 range, so subtracting from 0
                        // wraps; for example 0 − 12.8 reads as 347.2. The value then falls until
                        // it drops below 10, resets and pauses 0.6 seconds.
                        if (transform.eulerAngles.z < 10)
                        {
                            delay = 0.6f;
                            transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                    }
                    break;
            }
       }

	}
	
	

    void toJump(Vector3 target)
    {
        
        this.target = target;
        move = true;
        // This starting distance scales the arc angle for the whole flight.
        distanceToTarget = Vector3.Distance(transform.position, target);                    //初始化参数
        StartCoroutine(Shoot());
		
    }
    IEnumerator Shoot()
    {
        while (move)
        {
            Vector3 targetPos = target;
            transform.LookAt(targetPos);
            // The pitch shrinks as the object nears the target. With a start distance of 10 and 5
            // left, it is 32.5 degrees; it is capped at 65 if the object is farther than at the
            // start.
            float angle = Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / distanceToTarget) * 65;
            // Turning by −angle about the local x axis tilts the facing direction up from the
            // straight line to the target, which makes the arc.
            transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -65, 65), 0, 0);                  //旋转轨迹切线和平面的夹角


            float currentDist = Vector3.Distance(transform.position, target);             //当前距离
            if (currentDist < .2f)                                                          //当离目标对象很接近时，跳出主循环
            {
                this.transform.eulerAngles= new Vector3(0, 0, 0);
				transform.position = target;
                move = false;
                MonstersAni ani = monster[getID(type)].GetComponent<MonstersAni>();
                ani.toLaugh();

                Vector3[] paths;
                // Each group loops a ping-pong path around the landing point; aniID values not
                // listed start no path.
                switch (aniID)
                {
                    case 5://旋转走动
                    case 8://前后走动
                        paths = new Vector3[2];
                        paths[0] = transform.position;
                        paths[1] = transform.position + new Vector3(0, 0.5f, 0);
                        toMoveHash(paths, 0.5f, false, false,"pingpong");
                        break;
                    case 1://往前走动
                    case 6://左右走动
                        paths = new Vector3[2];
                        paths[0] = transform.position;
                        paths[1] = transform.position + new Vector3(0.5f, 0, 0);
                        toMoveHash(paths, 0.5f, false, false,"pingpong");
                        break;
                    case 2://失衡摇摆
                        paths = new Vector3[3];
                        paths[0] = transform.position + new Vector3(0, 0, -0.5f);
                        paths[1] = transform.position + new Vector3(0, 0.2f, 0);
                        paths[2] = transform.position + new Vector3(0, 0, 0.5f);
                        toMoveHash(paths, 0.8f, true, true,"pingpong");
                        break;
                    case 3://旋转最后
                    case 7://水平旋转
                        paths = new Vector3[2];
                        paths[0] = transform.position;
                        paths[1] = transform.position + new Vector3(0, 0.8f, 0);
                        toMoveHash(paths, 0.5f, false, false,"pingpong");
                        break;
                    case 4://打伸缩
                        paths = new Vector3[2];
                        paths[0] = transform.position;
                        paths[1] = transform.position + new Vector3(0, 1, 0);
                        toMoveHash(paths, 0.5f, false, false,"pingpong");
                        break;
                    case 0://开始向后
                        paths = new Vector3[3];
                        paths[0] = transform.position + new Vector3(-0.5f, 0, 0);
                        paths[1] = transform.position + new Vector3(0, 0.5f, 0);
                        paths[2] = transform.position + new Vector3(0.5f, 0, 0);
                        toMoveHash(paths, 0.8f, false, false,"pingpong");
                        break;
                }
				// Setting st here releases isJumpOver and the Update branches only after landing.
				st=1;

            }

            // Limiting the step to the distance left keeps the object from overshooting the
            // target.
            transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));//一步一步地挪动



            yield return null;
        }




    }
    /// <summary>
    /// Builds an iTweenNew hashtable with a linear ease and the given loop type; looktarget is
    /// added only when isLookAtPaths is true.
    /// </summary>
    void toMoveHash(Vector3[] paths, float time, bool isLookAtPaths, bool isorienttopath,string looptype)
    {
        Hashtable ht = new Hashtable();
        ht.Add("path", paths);
        ht.Add("easeType", iTweenNew.EaseType.linear);
        ht.Add("time", time);
        if (isLookAtPaths)
        {
            ht.Add("looktarget", paths);
        }
        ht.Add("movetopath", false);
        ht.Add("delay", 0);
        ht.Add("loopType",looptype);
        ht.Add("orienttopath", isorienttopath);
      
        iTweenNew.MoveTo(gameObject, ht);

    }



}
