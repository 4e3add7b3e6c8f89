/*
 * Runs the character-specific skill button and its confirm panel. The saved character id decides
 * which single skill button and which confirm group are visible. Ids 1 and 2 share a four-colour
 * picker, and ids 3 to 5 have their own confirm buttons. A click opens the picker and animates it
 * with a UniversalFormEffect, which Update drives and hides once it has left. Confirming sets a
 * cooldown of used_time_record uses. Each CleanTeXiao call counts the cooldown down and refills
 * the nengliang gauge.
 */
using UnityEngine;
using System.Collections;

public class skillPanel : MonoBehaviour {

    public static skillPanel instance;

    private UniversalFormEffect ufe;

    private int juese_id;

    private GameObject select_color;
    private GameObject tip_text;
    private GameObject tip_text2;

    //技能选择
    private GameObject sure1;
    private GameObject sure3;
    private GameObject sure4;
    private GameObject sure5;

    private GameObject tx_obj;

    //技能按钮组
    private GameObject img_b1;
    private GameObject img_b2;
    private GameObject img_b3;
    private GameObject img_b4;
    private GameObject img_b5;

    /// <summary>
    /// Remaining cooldown count. While it is above zero, skill clicks only flash Label2.
    /// </summary>
    int used_time=0;//已点击次数
    /// <summary>
    /// Cooldown length. A confirm resets used_time to this value, and it is the divisor for the
    /// gauge fill.
    /// </summary>
    int used_time_record;//可点击次数阀值

    bool isTeach_JiNeng = false;

    UISprite img_nengliang;

	// Use this for initialization
    void Awake()
    {
        instance = this;
    }

	void Start () {
        juese_id = PlayerPrefs.GetInt("use_juese");

        // Sets both to 5, then clears used_time, so the first skill click is allowed while the
        // cooldown length stays 5.
        used_time_record = used_time = 5;

        used_time = 0;
        
        select_color = transform.Find("selectColor").gameObject;
        select_color.SetActive(false);

        tip_text = transform.Find("Label1").gameObject;
        tip_text.SetActive(false);

        tx_obj= transform.Find("TX").gameObject;
        tx_obj.SetActive(false);

        sure1 = transform.Find("selectColor/sure1").gameObject;
        // Ids 1 and 2 both use the sure1 colour picker. The handlers below pick use_skill_1 or
        // use_skill_2 by id.
        sure1.SetActive(juese_id==1||juese_id==2);

        sure3 = transform.Find("selectColor/sure3").gameObject;
        sure3.SetActive(juese_id==3);

        sure4 = transform.Find("selectColor/sure4").gameObject;
        sure4.SetActive(juese_id==4);

        sure5 = transform.Find("selectColor/sure5").gameObject;
        sure5.SetActive(juese_id==5);

        img_nengliang =transform.Find("nengliang").gameObject.GetComponent <UISprite>();
        img_nengliang.fillAmount = 1f;

        img_b1 = transform.Find("b1").gameObject;
        UIEventListener.Get(img_b1).onClick = click_jineng;

        img_b2 = transform.Find("b2").gameObject;
        UIEventListener.Get(img_b2).onClick = click_jineng;
        img_b3 = transform.Find("b3").gameObject;
        UIEventListener.Get(img_b3).onClick = click_jineng;
        img_b4 = transform.Find("b4").gameObject;
        UIEventListener.Get(img_b4).onClick = click_jineng;
        img_b5 = transform.Find("b5").gameObject;
        UIEventListener.Get(img_b5).onClick = click_jineng;

        img_b1.SetActive(juese_id==1);
        img_b2.SetActive(juese_id == 2);
        img_b3.SetActive(juese_id == 3);
        img_b4.SetActive(juese_id == 4);
        img_b5.SetActive(juese_id == 5);


        //红
        GameObject select_r = transform.Find("selectColor/sure1/red").gameObject;
        UIEventListener.Get(select_r).onClick=click_select_Red;

        //绿
        GameObject select_g = transform.Find("selectColor/sure1/green").gameObject;
        UIEventListener.Get(select_g).onClick = click_select_Green;

        //蓝
        GameObject select_b = transform.Find("selectColor/sure1/blue").gameObject;
        UIEventListener.Get(select_b).onClick = click_select_Blue;

        GameObject select_bw = transform.Find("selectColor/sure1/brown").gameObject;
        UIEventListener.Get(select_bw).onClick = click_select_Brown;

        UIEventListener.Get(sure3).onClick = click_sure3;
        UIEventListener.Get(sure4).onClick = click_sure4;
        UIEventListener.Get(sure5).onClick = click_sure5;



        tip_text2 = transform.Find("Label2").gameObject;
        tip_text2.SetActive(false);

        // Unless teaching step 90 is marked, the whole panel starts hidden.
        if (!GameManager.teachingMark[90])
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {

        // ufe is null until the picker has been opened once. After toLeave, this loop hides the
        // picker when the leave animation ends.
        if (ufe != null)
        {
            if (select_color.activeSelf)
            {
                ufe.update();

                if (ufe.isLeaveOver())
                {
                    select_color.SetActive(false);
                }
            }
        }
	}

    public bool isShow()
    {
        return select_color.activeSelf;
    }

    private void click_select_Red(GameObject g)
    {
        switch (juese_id)
        { 
            case 1:
                JellysData.instance.use_skill_1(Jelly.TYPE_ID.RED);
                break;
            case 2:
                JellysData.instance.use_skill_2(Jelly.TYPE_ID.RED);
                break;
        }

        // Any confirm starts a full cooldown, even for an id that matches neither case.
        used_time = used_time_record;

        tx_obj.SetActive(true);
        ufe.toLeave();
    }

    private void click_select_Green(GameObject g)
    {
        switch (juese_id)
        {
            case 1:
                JellysData.instance.use_skill_1(Jelly.TYPE_ID.GREEN);
                break;
            case 2:
                JellysData.instance.use_skill_2(Jelly.TYPE_ID.GREEN);
                break;
        }

        used_time = used_time_record;

        tx_obj.SetActive(true);
        ufe.toLeave();
    }

    private void click_select_Blue(GameObject g)
    {
        switch (juese_id)
        {
            case 1:
                JellysData.instance.use_skill_1(Jelly.TYPE_ID.BLUE);
                break;
            case 2:
                JellysData.instance.use_skill_2(Jelly.TYPE_ID.BLUE);
                break;
        }

        used_time = used_time_record;

        tx_obj.SetActive(true);
        ufe.toLeave();
    }

    private void click_select_Brown(GameObject g)
    {
        switch (juese_id)
        {
            case 1:
                JellysData.instance.use_skill_1(Jelly.TYPE_ID.BROWN);
                break;
            case 2:
                JellysData.instance.use_skill_2(Jelly.TYPE_ID.BROWN);
                break;
        }

        used_time = used_time_record;

        tx_obj.SetActive(true);
        ufe.toLeave();
    }

    private void click_sure3(GameObject g)
    {
        JellysData.instance.use_skill_3();
        tx_obj.SetActive(true);

        used_time = used_time_record;

        ufe.toLeave();
    }

    private void click_sure4(GameObject g)
    {
        // Id 4 starts the game clock instead of a JellysData skill.
        GameManager.instance.toStartTimeClock();
        tx_obj.SetActive(true);

        used_time = used_time_record;

        ufe.toLeave();
    }

    private void click_sure5(GameObject g)
    {
        JellysData.instance.use_skill_4();
        tx_obj.SetActive(true);

        used_time = used_time_record;

        ufe.toLeave();
    }

    public void showTip()
    {
        StartCoroutine(showTipAnimation());
    }

    IEnumerator showTipAnimation()
    {
        tip_text.SetActive(true);

        yield return new WaitForSeconds(1f);

        tip_text.SetActive(false);
    }

    IEnumerator showTipAnimation2()
    {
        tip_text2.SetActive(true);

        yield return new WaitForSeconds(1f);

        tip_text2.SetActive(false);
    }

    /// <summary>
    /// Opens the picker in teaching mode. While isTeach_JiNeng is set, another skill click does not
    /// close it.
    /// </summary>
    public void teach_jineng()
    {
        isTeach_JiNeng = true;

        tx_obj.SetActive(false);
        select_color.SetActive(true);
        ufe = new UniversalFormEffect(select_color, 0, new Vector3(0, -50, 0), new Vector3(0, 0, 0));
    }

    public void click_jineng(GameObject g)
    {
        // Cooldown takes priority, so a click during cooldown never opens or closes the picker.
        if (used_time > 0)
        {
            StartCoroutine(showTipAnimation2());
            return;
        }

        if (isCanClick())
        {
            tx_obj.SetActive(false);
            select_color.SetActive(true);
            // A new effect object is created on each opening, starting 50 units below and moving
            // to the resting position.
            ufe = new UniversalFormEffect(select_color, 0, new Vector3(0, -50, 0), new Vector3(0, 0, 0));
        }
        else
        {
            if (!isTeach_JiNeng)
            {
                // When the picker is already open, a click closes it, except in teaching mode.
                ufe.toLeave();
            }
        }
    }

    public bool isCanClick()
    {
        if (select_color.activeSelf==false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each call uses up one cooldown step. With used_time_record 5, used_time goes from 5 to 4 and
    /// the fill is 1 - 4/5 = 0.2. At 1 the fill is 0.8, and at 0 or below it is full. In teaching
    /// mode, teaching step 98 is shown first and the flag is cleared.
    /// </summary>
    public void CleanTeXiao()
    {
        if (isTeach_JiNeng)
        {

            newTeaching.instance.showTeaching(98);
        }

        isTeach_JiNeng = false;

         tx_obj.SetActive(false);

        used_time--;

        if (used_time <= 0)
        {
            img_nengliang.fillAmount = 1f;
        }
        else {
            
            img_nengliang.fillAmount = 1f - (1f * used_time) / used_time_record;
        }


    }

    public void teach_juesedengchang()
    {
        // Uses skill 2 with the type of the next jelly taken from GameManager.
        Jelly.TYPE_ID tmp = GameManager.instance.m_nextsj.m_type;
        JellysData.instance.use_skill_2(tmp);
    }

    

}
