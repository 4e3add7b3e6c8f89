/*
 * Shows one of five child character models, picked by the saved "use_juese" value, and plays its
 * idle trigger. Other code reaches it through the static instance to play named animations with
 * matching voice clips. Start caches the models, animator and audio source, which showAnimation
 * and showWin need. The object then switches itself off when GameManager.teachingMark[90] is
 * false.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 场景 人物 展示  控制
///  
/// </summary>
public class changjing_juese : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so panels such as fuhuoInterface can reach it; if several exist, the last Awake
    /// wins.
    /// </summary>
    public static changjing_juese instance;
    Animator cur_animator;
    GameObject model_juese1;
    GameObject model_juese2;
    GameObject model_juese3;
    GameObject model_juese4;
    GameObject model_juese5;
    AudioSource cur_audioSource;
    int show_id;
    static Dictionary<string, int> db;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        //根据选择展示人物
        show_id = PlayerPrefs.GetInt("use_juese");
        model_juese1 = transform.Find("model1").gameObject;
        model_juese2 = transform.Find("model2").gameObject;
        model_juese3 = transform.Find("model3").gameObject;
        model_juese4 = transform.Find("model4").gameObject;
        model_juese5 = transform.Find("model5").gameObject;
        // Only ids 1 to 5 pick an animator, and the SetActive calls below use the same id, so
        // exactly one model is visible for those values.
        switch (show_id)
        {
            case 1:
                cur_animator = model_juese1.GetComponentInChildren<Animator>();
                break;
            case 2:
                cur_animator = model_juese2.GetComponentInChildren<Animator>();
                break;
            case 3:
                cur_animator = model_juese3.GetComponentInChildren<Animator>();
                break;
            case 4:
                cur_animator = model_juese4.GetComponentInChildren<Animator>();
                break;
            case 5:
                cur_animator = model_juese5.GetComponentInChildren<Animator>();
                break;
        }

        model_juese1.SetActive(show_id == 1);
        model_juese2.SetActive(show_id == 2);
        model_juese3.SetActive(show_id == 3);
        model_juese4.SetActive(show_id == 4);
        model_juese5.SetActive(show_id == 5);

        cur_animator.SetTrigger("changjingdaiji");
        cur_audioSource = GetComponent<AudioSource>();
        // This check runs after the idle trigger and the audio lookup, so the fields are filled
        // even when the object is hidden here.
        if (!GameManager.teachingMark[90])
        {
            gameObject.SetActive(false);
            return;
        }
    }

    //人物动画触发
    public void showAnimation(string animate_name)
    {
        AudioClip cur_clip = null;
        // Clips load from a per-character folder: for example, show_id 3 and "hh2" loads
        // "juese_sound/js3/hh2". "zhuangtian" uses one shared clip, and any other name plays no
        // sound but still fires the trigger.
        string dir = "juese_sound/js" + show_id;
        switch (animate_name)
        {
            case "hh1":
                cur_clip = (AudioClip)Resources.Load<AudioClip>(dir + "/hh1");
                break;
            case "hh2":
                cur_clip = (AudioClip)Resources.Load<AudioClip>(dir + "/hh2");
                break;
            case "hh3":
                cur_clip = (AudioClip)Resources.Load<AudioClip>(dir + "/hh3");
                break;
            case "zhuangtian":
                cur_clip = (AudioClip)Resources.Load<AudioClip>("juese_sound/rengqiu");
                break;
        }
        // Sound plays only if a clip loaded and the global volume is above zero, and that volume
        // is applied to the source.
        if (cur_clip && GameManager.volume > 0)
        {
            cur_audioSource.clip = cur_clip;
            cur_audioSource.volume = GameManager.volume;
            cur_audioSource.Play();
        }
        cur_animator.SetTrigger(animate_name);
    }

    public void showWin()
    {
        // Hides only the animated child model, not this object.
        cur_animator.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
