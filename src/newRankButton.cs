/*
 * Sets up one rank button and plays its press animation before loading that rank. setRankID must
 * run before setRb, because setRb reveals the number label and checks rankID against the boss
 * list. setRb must run before clickb, because clickb reads the child objects that setRb looks up.
 * After clickb, Update walks a three-stage bounce on the local height of the button and its
 * sprite, then hands rankID to RankData and starts the scene load.
 */
using UnityEngine;

[AddComponentMenu("MyGame/newRankButton")]
public class newRankButton : MonoBehaviour {

    public enum State
    {
        Open,
        Locked,
        newOpen,
    }

    public enum rankButtonMark
    {
        jungle,
        haunted,
        ice,
        factory,
        raindow,
        boss,

    }
    public State m_state;
    public int linenum;
    [HideInInspector]
    public int rankID;
    public rankButtonMark m_markType;


    private SpriteRenderer sr;
    private GameObject buttonObj0;
    private GameObject buttonObj1;
    private SpriteRenderer[] lines; 
    private TextMesh text;



    /// <summary>
    /// Press-animation stage: 0 idle, 1 sinking, 2 rising past rest, 3 settling and waiting; any
    /// nonzero value makes isCanClickRank return false, so further presses are refused until the
    /// load starts.
    /// </summary>
    private int clickbst = 0;
    /// <summary>
    /// Factor applied to the saved local y of the button and the sprite; clickb resets it to 1.
    /// </summary>
    private float clickFrame;
    private float clickFrame2;
    private Vector3 lastClickPos;
    private Vector3 lastClickPos_sr;
    private Vector3 lastScale;
    /// <summary>
    /// Seconds accumulated while in stage 3; the load fires only once it reaches 0.5.
    /// </summary>
    private float laterTime = 0;

    private GameObject camera;

    void Start()
    {
        camera = GameObject.Find("Main Camera");
    }

    public void clickb() {
        clickbst = 1;
        clickFrame = 1;
        clickFrame2 = 1;
        // Saved rest positions; the animation scales only their y, so a part at local y 0 does not
        // move.
        lastClickPos =buttonObj0.transform.localPosition;
        lastClickPos_sr = sr.transform.localPosition;
        lastScale = transform.localScale;
    }

    public bool isCanClickRank() {
        if (clickbst == 0) {
            return true;
        } else {
            return false;
        }
    }

    public void setRankID(int rankid) {
        text = transform.Find("rankid").GetComponent<TextMesh>();
		rankID = rankid;
		// Shows the one-based number, e.g. rankid 0 displays 1; the label stays hidden until setRb
		// is called with Open or newOpen.
		text.text =string.Empty+(rankID+1);
        text.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        text.gameObject.SetActive(false);
	}

    public void setRb(State st, Texture[] textures, Sprite[] sp_mark, Sprite[] sp_line) {
        // Expects children line0 up to line(linenum-1); sp_line needs two entries, 0 for Locked
        // and 1 for the other states.
        lines = new SpriteRenderer[linenum];
        for (int i = 0; i < lines.Length; i++) {
            lines[i] = transform.Find("line" + i).GetComponent<SpriteRenderer>();
        }
        sr = transform.Find("小鬼").GetComponent<SpriteRenderer>();

        // Each call raises the sprite another 0.05 in local y, so repeated setRb calls add up.
        sr.transform.localPosition += new Vector3(0,0.05f,0);
        buttonObj0 = transform.Find("Object01").gameObject;
        buttonObj1 = transform.Find("Object02").gameObject;
        
        m_state = st;
        switch (st)
		{
            // textures[0] is used for Locked and textures[1] for Open and newOpen; a boss button
            // in Open switches to textures[2] further down.
            case State.Locked:
                buttonObj0.renderer.material.mainTexture = textures[0];
                buttonObj1.renderer.material.mainTexture = textures[0];
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i].sprite = sp_line[0];
                }
                break;
            case State.Open:
                text.gameObject.SetActive(true);
                buttonObj0.renderer.material.mainTexture = textures[1];
                buttonObj1.renderer.material.mainTexture = textures[1];
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i].sprite = sp_line[1];
                }
                break;
            case State.newOpen:
                text.gameObject.SetActive(true);
                buttonObj0.renderer.material.mainTexture = textures[1];
                buttonObj1.renderer.material.mainTexture = textures[1];
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i].sprite = sp_line[1];
                }
                break;
        }

        // A rankID found in GameManager.bossrankid overrides the inspector mark with boss, so
        // sp_mark needs six entries for the mark switch below.
        for(int i = 0;i<GameManager.bossrankid.Length;i++)
        {
            if(GameManager.bossrankid[i] == rankID)
            {
                m_markType=rankButtonMark.boss;
            }
        }

        switch (m_markType)
        {
            case rankButtonMark.jungle:
                
                sr.sprite = sp_mark[0];
                break;
            case rankButtonMark.haunted:
                sr.sprite = sp_mark[1];
                break;
            case rankButtonMark.ice:
                sr.sprite = sp_mark[2];
                break;
            case rankButtonMark.factory:
                sr.sprite = sp_mark[3];
                break;
            case rankButtonMark.raindow:
                sr.sprite = sp_mark[4];
                break;
            case rankButtonMark.boss:
                sr.sprite = sp_mark[5];
                // Only Open gets the boss texture; newOpen keeps textures[1].
                if (st == State.Open) {
                    buttonObj0.renderer.material.mainTexture = textures[2];
                    buttonObj1.renderer.material.mainTexture = textures[2];
                }
                break;
        }

    }

    void Update() {
        switch (clickbst) { 
            case 0: break;
            // MoveTowards lands exactly on its target once within one step, so the equality checks
            // are reliable; at 5 units per second, going from 1 to 0.6 takes about 0.08 s.
            case 1: clickFrame = Mathf.MoveTowards(clickFrame, 0.6f, 5f * Time.deltaTime);
                clickFrame2 = Mathf.MoveTowards(clickFrame2, 1.4f, 5f * Time.deltaTime);
                    if (clickFrame == 0.6f) {
                        clickbst =2;
                    }

                    buttonObj0.transform.localPosition = new Vector3(lastClickPos.x,lastClickPos.y*clickFrame,lastClickPos.z);
                    sr.transform.localPosition = new Vector3(lastClickPos_sr.x,lastClickPos_sr.y*clickFrame,lastClickPos_sr.z);

                    break; 
            case 2:
                clickFrame = Mathf.MoveTowards(clickFrame, 1.2f, 5f * Time.deltaTime);
                clickFrame2 = Mathf.MoveTowards(clickFrame2, 0.8f, 5f * Time.deltaTime);
                    // Both factors travel 0.6 here (0.6 to 1.2 and 1.4 to 0.8), so they arrive
                    // together after about 0.12 s.
                    if (clickFrame == 1.2f&&clickFrame2 ==0.8f)
                    {
                        clickbst = 3;
                    }

                    buttonObj0.transform.localPosition = new Vector3(lastClickPos.x, lastClickPos.y * clickFrame, lastClickPos.z);
                    sr.transform.localPosition = new Vector3(lastClickPos_sr.x, lastClickPos_sr.y * clickFrame, lastClickPos_sr.z);


                    break;
            case 3:
                    clickFrame = Mathf.MoveTowards(clickFrame, 1f, 5f * Time.deltaTime);
                    clickFrame2 = Mathf.MoveTowards(clickFrame2, 1f, 5f * Time.deltaTime);
                    laterTime += Time.deltaTime;

                    // Settling back to 1 takes about 0.04 s, so the 0.5 s wait is what mainly
                    // delays the load.
                    if (clickFrame == 1f && laterTime >= 0.5f)
                    {
                        // The static rank is set before loadScene is called; clickbst then returns
                        // to 0 and the button accepts presses again.
                        RankData.rank = rankID;
                        RankData.instance.loadScene();
                        clickbst = 0;
                    }

                    buttonObj0.transform.localPosition = new Vector3(lastClickPos.x, lastClickPos.y * clickFrame, lastClickPos.z);
                    sr.transform.localPosition = new Vector3(lastClickPos_sr.x, lastClickPos_sr.y * clickFrame, lastClickPos_sr.z);


                    break;
        }
    }


}
