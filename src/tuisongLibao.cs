/*
 * MyNGUI is a lazily created singleton that adds pop-up prefabs under UIParent, and TuisongLibao
 * holds handlers for those pop-ups. Each show method first stores in TuisongLibao.libao a key
 * equal to the name of one TuisongLibao method, and guanbi reads that key after closing. Each
 * TuisongLibao handler calls ScriptForEgame.Instance.pay with a fixed code, and some first call
 * Android_Interface.instance.call_TD.
 */
using UnityEngine;

public class MyNGUI : MonoBehaviour
{
    public GameObject UIParent;
    public GameObject chaozhilibao;//超值礼包
    public GameObject youhuilibao;//优惠礼包
    public GameObject xinshoulibao;
    public GameObject jingxilibao;//惊喜礼包
    public GameObject wuxiantililibao;//无限体力礼包
    public GameObject chaozhilibao_kengdie;
    public GameObject youhuilibao_kengdie;
    public GameObject jingxilibao_kengdie;
    public GameObject wuxiantililibao_kengdie;
    public GameObject yifenqian;
    public int gmts;
    public GameObject goumaitishiG;
    private static MyNGUI _instance=null;
    /// <summary>
    /// The first access instantiates the MYUI/MyNGUI resource; Start then keeps that object across
    /// scene loads, so later accesses reuse it.
    /// </summary>
    public static MyNGUI Instance
    {
        get
        {
            if (_instance == null) {
                GameObject tmp = (GameObject)GameObject.Instantiate (Resources.Load("MYUI/MyNGUI"));
                tmp.name="MyNGUI";
                _instance =tmp.GetComponent<MyNGUI>();
            }
            return _instance;
            
        }
    }
   
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
    }

    /// <summary>
    /// king 1 adds the normal prefab and king 2 the _kengdie one; any other value adds nothing but
    /// still sets libao.
    /// </summary>
    public void showChaozhilibao(int king)
    {
        TuisongLibao.libao = "chaozhilibao";

        if (king == 1)
        {
            NGUITools.AddChild(UIParent, chaozhilibao);
        }
        else if(king==2)
        {
            NGUITools.AddChild(UIParent, chaozhilibao_kengdie);
        }
    }
    public void show1fenlibao()
    {
        TuisongLibao.libao = "yifenqianlibao";
        NGUITools.AddChild(UIParent,yifenqian);
    }

    public void showjingxilibao(int king)
    {
        TuisongLibao.libao = "jingxilibao";
        if (king == 1)
        {
            NGUITools.AddChild(UIParent, jingxilibao);
        }
        else if (king == 2)
        {
            NGUITools.AddChild(UIParent, jingxilibao_kengdie);
        }
    }

    public void showXinshoulibao()
    {
        TuisongLibao.libao = "xinshoulibao";
        NGUITools.AddChild(UIParent, xinshoulibao);
    }
    public void showwuxiantililibao(int king)
    {
        TuisongLibao.libao = "wuxiantililibao";
        if (king == 1)
        {
            NGUITools.AddChild(UIParent, wuxiantililibao);
        }
        else if (king == 2)
        {
            NGUITools.AddChild(UIParent, wuxiantililibao_kengdie);
        }
    }
    public void showTeach_wuxiantililibao(int king)
    {
        TuisongLibao.libao = "wuxiantililibao";
        if (king == 1)
        {
            NGUITools.AddChild(UIParent, wuxiantililibao);
        }
        else if (king == 2)
        {
            NGUITools.AddChild(UIParent, wuxiantililibao_kengdie);
        }
    }
    public void showYouhuilibao(int king)
    {
        TuisongLibao.libao = "youhuilibao";
        if (king == 1)
        {
            NGUITools.AddChild(UIParent, youhuilibao);
        }
        else if (king == 2)
        {
            NGUITools.AddChild(UIParent, youhuilibao_kengdie);
        }
    }

    /// <summary>
    /// Destroys only the first child, so each call removes one pop-up.
    /// </summary>
    public void clearChild()
    {
        if (UIParent.transform.childCount > 0)
        {
            Destroy(UIParent.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// gmts is 1-based because setID activates tishi[gmts - 1]; the added goumaitishi destroys
    /// itself after 2 seconds.
    /// </summary>
    public void shouGoumaitishi()
    {
        GameObject g=NGUITools.AddChild(UIParent,goumaitishiG);
        g.GetComponent<goumaitishi>().setID(gmts);
    }
}

public class TuisongLibao : MonoBehaviour
{
    public static string libao;
    
    void Start()
    {
    
    }
    void Update()
    {
    }
    void chaozhilibao()
    {
        Android_Interface.instance.call_TD(205);
        ScriptForEgame.Instance.pay("007", "", "", true);
    }
    void xinshoulibao()
    {
        ScriptForEgame.Instance.pay("005", "", "", true);
    }
    void youhuilibao()
    {
        ScriptForEgame.Instance.pay("006", "", "", true);
    }
    void wuxiantililibao()
    {
        Android_Interface.instance.call_TD(208);
        ScriptForEgame.Instance.pay("008", "", "", true);
    }
    void yifenqianlibao()
    {
        ScriptForEgame.Instance.pay("009", "", "");
    }
    void jingxilibao()
    {
        Android_Interface.instance.call_TD(202);
        ScriptForEgame.Instance.pay("005", "", "", true);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the libao check below still runs.
    /// </summary>
    void guanbi()
    {
        Destroy(this.gameObject);
        if (libao == "wuxiantililibao")
        {
            Taskinshop.instance.toShow(2);
        }
    }
}
