/*
 * Builds two 15-row ranking lists and shows one at a time. The names come from a comma-separated
 * pool and the scores fall at random. Start generates all name and score strings once, then hides
 * the panel until toShow opens it on the haoyou list. The quanbu and haoyou buttons switch lists:
 * each hides itself, shows the other button, swaps bg3 and bg4, and fills the chosen list's rows
 * on its first showing only. The close button hides both lists and the panel.
 */
using UnityEngine;

public class paihangbang : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts can call toShow and isShow without a reference.
    /// </summary>
    public static paihangbang instance;

    private UniversalFormEffect ufe;

    private GameObject closeb;
    private GameObject quanbu;
    private GameObject haoyou;

    public GameObject shijie_paihang;
    public GameObject shijie_paihang_item;

    public GameObject haoyou_paihang;
    public GameObject haoyou_paihang_item;

    /// <summary>
    /// Start splits this comma-separated pool into name_str_tmp, and both generated lists pick
    /// their names from it.
    /// </summary>
    private string name_base = "Sir.低调,漁の戀ぬ,佛、心、缘,￡爱吃糖的鱼＆,是一种笵er,游戏id名字,丿Max_摧残灬,醉荭顔,承蒙时光不弃,安朵°,奉旨泡妞,滚，离莪远点,②④K纯屌丝,Ω糖果果☆,梦在深巷,姐的心事尔等岂懂,你瞎啊撞我心上来,堇年。,生气撒娇耍赖皮,〆浪漫式乖乖、,唸﹏、奴嬌,Rain丶东方鱼,恋へ星空゜,巛Baby丶尕熙灬,愁绪ヽ几多深,Renヽ矜持、,断翅、锥心～,、笨到不可理喻,何必当真り丶,此号被KO,搞笑的游戏,丶小资情调丿,久爱不腻,深爱不弃,时光深巷,少女与猫ゝ,得之我幸失之我命,总有逗比挑衅本宫,最霸气的网名,房山新房,新房房山,光,激光切割,自动螺丝,组装" +
        ",时光静好、岁月安然,收废品的,时光没收的纯真,左手倒影,右手年华,爱吃喵喵的鱼,靠近你、温暖我,此帐户未开通,路还长别猖狂,夢已醒心已傷,静听丶一季花开,谁先走谁是狗,驾驾驾,你魅你媚,也許丶ωō沒資格°,节操是啥,地球太危险,我要回火星,降妞十巴掌、,因太萌被开除,什么不缺,就是缺心眼,想个破网名,精神病院钻石会员,菈鈎鋿铞㈠絔姩,没沟硬挤伤身体,闺女,看爹给你摇个娘来,咕嘟咕嘟,冒个泡o○,一叶知秋,中国逗比代表,奥特曼的蛋,柠小萌?ōベ,嘟嘟小嘴卖卖萌,今晚太冷不宜私奔,≧^ω^≦,上帝在造我时打了个盹,我在坟头调戏鬼,心不動則不痛,原来我只是个笑话,不愛我,別來惹我,女人的眼泪是钻石,從未拥冇、談何矢佉,我是吃货我自豪,威尼斯迷路ミ,没有毛的猫,夺命剪刀手,遛鸟。,无技歌女,没有魅力拽毛线、,卖萌者//*杀无赦,小時候缺钙,长大了缺爱,你的谎言,我妈的唠叨,苏打水丶,孟婆、来杯优乐美,一朵诡异,花|▍The,老天会爱笨小孩,势力价,雪堡,帅霸,幽殤,‖埋葬°,肆意,初拥,久腻°,冥尘,瑾色,从筠,蔠點,如今,荒年,冷瞳,是朕,羞射,命硬,雷啸,狱冥,执念,谎伴,孤客,绛臣,罢了,欠抽,北笙夏殇ら,王子,青魇,风惠,沐风,灵瞳,孤舟,炼狱,虐心,*漠然つ,冷曦ゝ,鸢尾ぴ,孤痞°,毁忆″,逐月,烟瘾,炙雪,孤妄,爷拽i,冷月,求败,枳夏′,吥怼,乐符,昔年。,孤冷′,凉尘,初识,幽魂";

    /// <summary>
    /// The 15-slot array is replaced by the result of Split in Start, so its length becomes the
    /// pool size.
    /// </summary>
    private string[] name_str_tmp=new string[15];


    private string[] name_str_haoyou=new string[15];
    private string[] score_str_haoyou=new string[15];
    private string[] name_str_shijie = new string[15];
    private string[] score_str_shijie = new string[15];

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {

        closeb = transform.Find("closeb").gameObject;
        UIEventListener.Get(closeb).onClick = click_closeb;

        quanbu = transform.Find("quanbu").gameObject;
        UIEventListener.Get(quanbu).onClick = showShiJiePaiHang;
        haoyou=transform.Find("haoyou").gameObject;
        UIEventListener.Get(haoyou).onClick = showHaoYouPaiHang;

        transform.Find("bg3").gameObject.SetActive(false);
        transform.Find("bg4").gameObject.SetActive(false);

        // Both loops below index this array, and the padding step reads the mirrored slot Length -
        // index.
        name_str_tmp = name_base.Split(',');

        //好友
        int tmp1 = (int)(name_str_tmp.Length / 2f);//随机名字索引中心
        int score_tmp1=100000;
        // The walk starts at the middle of the pool and moves down 1 to 3 slots per row, because
        // Random.Range with ints excludes the upper bound. The score starts at 100000 and drops by
        // 50 to 7999 per row, so the rows come out in descending order.
        for (int i = 0; i < 15; i++)
        {
            tmp1 -= Random.Range(1, 4);
            name_str_haoyou[i] = name_str_tmp[tmp1];

            // Names shorter than 4 characters get the name at the mirrored index appended. With a
            // pool of 200 and tmp1 at 97, the name at 103 is added.
            if (name_str_haoyou[i].Length < 4)
            {
                name_str_haoyou[i] += name_str_tmp[name_str_tmp.Length - tmp1];
            }

            score_tmp1 -= Random.Range(50, 8000);
            score_str_haoyou[i] = "" + score_tmp1;
        }

        // The second list walks down from the end of the pool, 1 to 4 slots per step, so its first
        // index is at most Length - 1. Its scores start at 100 and drop by 1 to 4, ending between
        // 40 and 85 after 15 rows.
        tmp1 = name_str_tmp.Length;
        score_tmp1 = 100;
        for (int i = 0; i < 15; i++)
        {
            tmp1 -= Random.Range(1, 5);
            name_str_shijie[i] = name_str_tmp[tmp1];

            if (name_str_shijie[i].Length < 4)
            {
                name_str_shijie[i] += name_str_tmp[name_str_tmp.Length - tmp1];
            }

            score_tmp1 -= Random.Range(1, 5);
            score_str_shijie[i] = "" + score_tmp1;
        }

        // Hidden at the end of Start, after both lists are generated, so the panel stays closed
        // until toShow.
        gameObject.SetActive(false);
        haoyou_paihang.SetActive(false);
        shijie_paihang.SetActive(false);
	}

    /// <summary>
    /// Switches to the shijie list. The quanbu button is hidden and the haoyou button is shown so
    /// the player can switch back.
    /// </summary>
    private void showShiJiePaiHang(GameObject g)
    {
        quanbu.SetActive(false);
        haoyou.SetActive(true);
        transform.Find("bg3").gameObject.SetActive(true);
        transform.Find("bg4").gameObject.SetActive(false);
        shijieInfo();
        haoyou_paihang.SetActive(false);
        shijie_paihang.SetActive(true);
    }

    /// <summary>
    /// Mirror of showShiJiePaiHang for the haoyou list. toShow calls it with null because the
    /// argument is not used.
    /// </summary>
    private void showHaoYouPaiHang(GameObject g)
    {
        quanbu.SetActive(true);
        haoyou.SetActive(false);
        transform.Find("bg3").gameObject.SetActive(false);
        transform.Find("bg4").gameObject.SetActive(true);
        haoyouInfo();
        shijie_paihang.SetActive(false);
        haoyou_paihang.SetActive(true);
    }

    //显示好友排行榜 15项
    private void haoyouInfo()
    {
        int score_tmp1 = 100000;

        GameObject panel=haoyou_paihang.transform.GetChild(0).gameObject;

        // Rows already built on an earlier showing are kept, so switching tabs again does not add
        // duplicates.
        if (panel.transform.childCount >= 15)
        {
            return;
        }

        GameObject tmp = null;
        for (int i = 0; i < 15; i++)
        {
            tmp = (GameObject)Instantiate(haoyou_paihang_item);
            tmp.transform.parent = panel.transform;
            // Rows are placed 105 units apart, going down from the panel origin. Row 0 is at y 0
            // and row 14 is at y -1470.
            tmp.transform.localPosition = new Vector3(0, -105 * i, 0);
            tmp.transform.localScale = new Vector3(1, 1, 1);

            UILabel num_l = tmp.transform.Find("num").GetComponent<UILabel>();
            UILabel name_l = tmp.transform.Find("name").GetComponent<UILabel>();
            UILabel score_l = tmp.transform.Find("score").GetComponent<UILabel>();

            // Ranks are 1-based, while the string arrays are 0-based.
            num_l.text = "" + (i + 1);
            name_l.text = name_str_haoyou[i];
            score_l.text = score_str_haoyou[i];
        }
    }

    private void shijieInfo()
    {
        GameObject panel = shijie_paihang.transform.GetChild(0).gameObject;
        // Same first-showing-only check as in haoyouInfo.
        if (panel.transform.childCount >= 15)
        {
            return;
        }

        GameObject tmp = null;
        for (int i = 0; i < 15; i++)
        {
            tmp = (GameObject)Instantiate(shijie_paihang_item);
            tmp.transform.parent = panel.transform;
            tmp.transform.localPosition = new Vector3(0, -105 * i, 0);
            tmp.transform.localScale = new Vector3(1, 1, 1);

            UILabel num_l = tmp.transform.Find("num").GetComponent<UILabel>();
            UILabel name_l = tmp.transform.Find("name").GetComponent<UILabel>();
            UILabel score_l = tmp.transform.Find("score").GetComponent<UILabel>();

            num_l.text = "" + (1 + i);
            name_l.text = name_str_shijie[i];

            score_l.text = score_str_shijie[i];
        }


    }

    /// <summary>
    /// Resets the scale before activating the panel, then always opens on the haoyou list.
    /// </summary>
    public void toShow()
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.SetActive(true);

        showHaoYouPaiHang(null);

    }

    public bool isShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// Hides both lists before the panel, so the next toShow starts from a known state.
    /// </summary>
    private void click_closeb(GameObject g)
    {
        shijie_paihang.SetActive(false);
        haoyou_paihang.SetActive(false);

        gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {

	}
}
