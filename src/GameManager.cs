/*
 * Runs one bubble-shooting level and keeps the player's saved progress in static fields that
 * mirror PlayerPrefs keys. loadGameData reads every key once per process, and each static mutator
 * (gold, strength, ratings, star level, fail counters) writes its key back as soon as it changes
 * the value. The instance side is reached through the static instance set in Awake. Start builds a
 * shuffled colour palette and the first shot and next jellies; each Update checks the UI panels,
 * then applies item triggers, landing, aiming and firing. toShootJelly launches the current jelly
 * and snapshots state for undo, and changeShootJellyList lets items and rewards jump ahead of the
 * level's shot script.
 */
using UnityEngine;
using System.Collections;



/// <summary>
/// MonoBehaviour whose static members persist across scene loads within the process, while its
/// instance fields (score, combo, shot references) belong to the level currently loaded.
/// </summary>
public class GameManager : MonoBehaviour 
{
    /// <summary>
    /// Set to true by the static constructor; the TD reporting methods return at once when it is
    /// false.
    /// </summary>
    public static bool PLATFORM_ANDROID;

    //谷歌推包
    public static bool TUISONG_ANDROID;
    //是否是复活推包
    public static bool TUISONG_FUHUO;

    /// <summary>
    /// Assigned false in the static constructor.
    /// </summary>
    public static bool ISDEMO;

    //关闭礼包2 支付
    public static bool ISNOPAYLIBAO2;

    /// <summary>
    /// When true, ctrlGunTurn ignores touches, OnGUI handles key presses and toAiShootJelly steers
    /// the aim with the arrow keys instead of the mouse.
    /// </summary>
    public static bool isSmartTV;
    


    //---------------------------------------------------------
    private Vector3 stv_shootPos;
    /// <summary>
    /// In TimeMode 0 and 1 give the sweep direction of the aim; in other modes 0 means aiming, and
    /// 1 to 6 selects an item button that OnGUI triggers on Return.
    /// </summary>
    private int stv_choice_st;
    /// <summary>
    /// Aim speed for held arrow keys: reset to 1 on each key press, then raised toward 20 by
    /// toAiShootJelly.
    /// </summary>
    private float stvGunMoveSp;

    /// <summary>
    /// Score for the current level only; addScore adds to it and backShootJelly restores the value
    /// taken before the last shot.
    /// </summary>
    [HideInInspector]
    public int score;
    [HideInInspector]
    public int combo;         
    [HideInInspector]
    public bool isShooted; 
    /// <summary>
    /// Energy counter kept between 0 and getMaxPowerNum; when it equals that maximum,
    /// checkShootJellyChange spends it on a special shot.
    /// </summary>
    [HideInInspector]
    public int powerNum;      

    /// <summary>
    /// Filled with nine entries in Start, so it is null until a level has started.
    /// </summary>
    public static int[] comboSoceAddition;
    public static int basisScore = 100; 
    public static int step;                 
    public static int rankStarScore;        

    /// <summary>
    /// The per-level arrays hold 26*5 = 130 entries indexed by RankData.rank; loadGameData fills
    /// them from keys made of the field name plus the index.
    /// </summary>
    public static int[] rankHighScore = new int[26*5];   
    public static int[] rankStarNum= new int[26*5];     
    /// <summary>
    /// Three flags opened by upStarLv at star levels 1, 3 and 5, each saved as its bool text under
    /// "isRankStarItemOpen" plus the index.
    /// </summary>
    public static bool[] isRankStarItemOpen = new bool[3]; 

    public static int rankStarLv = 0;

    /// <summary>
    /// Total stars needed to leave star level i; isCanUpStarLv reads index rankStarLv, so level 0
    /// needs 20 stars and level 4 needs 220.
    /// </summary>
    public static int[] maxStarLvUpNum= new int[] {20,60,86,120,220};

    //道具使用所需金币
    public static int[] itemusegold = new int[] { 400, 200, 300, 200 };
   
    public static int[] bossrankid = new int[] { 7, 23, 35, 53, 69, 84, 99 };

    /// <summary>
    /// fastModeid and fastModeOpenStarNum both hold 11 entries.
    /// </summary>
    public static int[] fastModeid = new int[] { 4, 11, 18, 29, 40, 49, 58, 64, 79, 88, 97 };
    public static int[] fastModeOpenStarNum = new int[] { 10, 24, 40,65, 90, 110, 130,140, 160,170, 190 };

    //masterrnak排行开放条件
    public static int[] masterOpenRank = new int[] { 5, 12, 22, 28, 38, 45, 56, 66, 78, 87, 95};

    /// <summary>
    ///游戏内金币、用于购买道具、解锁排行榜用。 
    /// </summary>
    public static int gold=0;

    /// <summary>
    /// 调控球球的难度、每解锁一个排行增加一点难度,当失败一次的时候，减少一点难度
    /// </summary>

    public static int rating_s;
    /// <summary>
    /// These counters and their boss copies below are raised by isCanUpdateGlobalDifficulty, one
    /// bucket per finished level, and are zeroed whenever the matching difficulty value actually
    /// moves.
    /// </summary>
    public static int rating_a;
    public static int rating_b;
    public static int rating_c;
    public static int rating_d;
    /// <summary>
    /// Kept between 0 and 3 by updateGlobalDifficulty; loadGameData falls back to 1 when the key is
    /// missing.
    /// </summary>
    public static int globalDifficulty=1;

    public static int rating_boss_s;
    public static int rating_boss_a;
    public static int rating_boss_b;
    public static int rating_boss_c;
    public static int rating_boss_d;
    /// <summary>
    /// Boss counterpart of globalDifficulty, also kept between 0 and 3.
    /// </summary>
    public static int globalDifficulty_boss=1;

    //记录当前关卡失败次数
    public static int[] loseGameNum= new int[26*5];
    //记录当前关卡的难度档次  没有发生炸弹事件 赢的情况下减难度
    public static int[] rankDifficulty = new int[26*5];

    /// <summary>
    /// 道具名字
    /// </summary>
    public static string[] itemName = new string[] { "破坏弹", "火焰果", "魔法葡萄", "水枪" };

    /// <summary>
    /// 过关奖励金币
    /// </summary>
    public static int basisRewardGold = 5;
    public static int additionalGold = 1;
    public static int shootGold = 10;

    /// <summary>
    ///教学关记录
    /// </summary>
    public static bool[] teachingMark = new bool[150];
    
    /// <summary>
    /// 体力 每5点体力补8颗球
    /// </summary>
    public static int strength;
    //复活药水数量
    public static int fuHuoDrugNum;
    /// <summary>
    /// loadGameData resets it to true when no saved value exists.
    /// </summary>
    public static bool isFirstfuhuo=true;

    /// <summary>
    /// 累计分数 用于计算成就时使用
    /// </summary>
    public static int accumulativeScore;

    /// <summary>
    /// 体力增长倒计时s
    /// </summary>
    public static int tiliSec = 59;
    /// <summary>
    /// 体力增长倒计时M
    /// </summary>
    public static int tiliMin = 14;
    /// <summary>
    ///领取体力完成奖励的状态 0 是6连胜完成奖励 1是体力上限增加完成奖励
    /// </summary>
    public static bool[] isCompleteReward = new bool[2];

    /// <summary>
    /// loadGameData sets 5 when no saved value exists; downStrength compares strength against it.
    /// </summary>
    public static int strengthMax=5;

    //体力不足 的次数 
    public static int exhaustion_num=-1;

    /// <summary>
    /// Read from the "gamelv" key in loadGameData.
    /// </summary>
    public static int gamelv;

    //活动促销推送地址
    public static int isPush_libao1=-1;

    //胜利促销推送地址
    public static int isPush_libao2 = -1;

    //推送礼包抽取次数
    public static int push_libaoRate ;

    /// <summary>
    /// Nine flags, each restored from "isBuyed_libao" plus its index only when that key exists.
    /// </summary>
    public static bool[] isBuyed_libao= new bool[9];

    //体力时间控制
    public static double tilimills = 0;

    private static  float tempSec;

    //封印时间 控制
    //使用 c# 的对象 记录冰封时间
    public static double bosslockmills = 0;

    private static  float tempbosslockSec;

    //用于特殊控制类似提示 领取福利活动等等出现几次的控制次数
    public static int frequency_itemflame;

    public static int frequency_itemlb;

    public static int frequency_itemmagic;

    public static int frequency_itemtime;

    public static int frequency_sceneObstacle;

    public static int frequency_Clearance;

    //难度失败次数
    public static int frequency_Clearance_dif;

    //boss模式难度失败次数
    public static int frequency_Clearanceboss_dif;

	//世界1  关卡  2~35
	public static int frequency_Clearance_s1;
    //世界2  关卡  36~55
    public static int frequency_Clearance_s2;
    //世界3  关卡  56~66
    public static int frequency_Clearance_s3;
    //世界4  关卡  67~85
    public static int frequency_Clearance_s4;
	//世界5  关卡  86~99
	public static int frequency_Clearance_s5;

    //是否解锁排行榜
    public static bool[] isRanked = new bool[26*5];        

    //是否击杀boss
    public static bool[] isBossRanked = new bool[26*5];

    //大师排行榜
    public static int[] masterRankMark = new int[26*5];
    //大师排行榜 封印排行榜
    public static int[] bosslockedmark = new int[26*5];

    //存储用户记忆金币的个数  tookGoldNum[i] 表示第i关记忆金币的个数
    public static int[] tookGoldNum = new int[26 * 5];

    //金币藏的金币数
    public static bool[,] c_StarMark = new bool[26 * 5, 3];

    /// <summary>
    /// Start copies tookGoldNum for the current rank into it.
    /// </summary>
    [HideInInspector]
    //存储当前关卡用户记忆金币的个数
    public int tookingGold;

    [HideInInspector]
    //已经存储的金币个数
    public int tookingGold2;

    //-------------统计部分
    //失败总次数
    public static int loseGamefrequency;

    //打破蜗牛计数
    public static int   hitfrequency_snail;

    //打破冰雪的计数
    public static int   hitfrequency_ice;

    //打破箱子计数
    public static int   hitfrequency_box;

    //打中怪物数量
    public static int   hitfrequency_imp;

    //获得金星数量
    public static int   hitfrequency_star;

    //枪升级所需金币
    public static int[] upGunGold= new int[]{5000,5000,5000};
    //枪是否已经升级
    public static bool[] isUpGun= new bool[3];

    //每次签到时 更新天数 方便显示所签到的天数
    public static bool[] isqd= new bool[8];
    /// <summary>
    /// Read from "qdday" in loadGameData.
    /// </summary>
    public static int    qdday= 0;

    //重连后 最后签到的时间 
    public static int disembarkDay= 0;

    //存储最后登录的天数
    public static long lasttimes=0;

    /// <summary>
    /// Restored from its bool text only when the key exists.
    /// </summary>
    public static bool isGodRegistration=false;

    //记录用户使用的倒计时道具个数
    public static int timeclocknum = 0;

    //道具个数
    public static int itemnum_lb=0;
    /// <summary>
    /// These counts are spent before gold when an item button fires: itemnum_lb by the Iron button,
    /// itemnum_flame and itemnum_magic by their own buttons.
    /// </summary>
    public static int itemnum_flame=0;
    public static int itemnum_magic=0;
    public static int itemnum_line=0;
    public static int itemnum_step=0;
    public static int itemnum_wild=0;
    public static int itemnum_time=0;
    public static int itemnum_clean=0;
    //体力包 的个数
    public static int itemnum_tili = 0;

    //任务完成度
    public static int[] tastRate= new int[5];
    /// <summary>
    /// tastRate, tastMaxRate, taskisReceive and tastbranch_id hold five entries each and are loaded
    /// index by index in loadGameData.
    /// </summary>
    public static int[] tastMaxRate = new int[5];
    public static bool[] taskisReceive= new bool[5];
    public static int[] tastbranch_id= new int[5];

    /// <summary>
    /// Defaults to 0.
    /// </summary>
    public static int specialsTagID = 0;

    
    //用于打开福利标志的变量
    public static bool isopenwelfareb = false;
    /// <summary>
    /// isopenwelfareb, isReceiveWelfare and isReceive_1fen are restored from bool text only when
    /// their keys exist.
    /// </summary>
    public static bool isReceiveWelfare = false;
    //签到完成后连续没领取的标志  注意连续的没领取  领取后该标志变为false
    public static bool isReceive_1fen = false;
    //点击领取福利按钮 需要出现几次实用面板
    public static int receiveWelfarenum;

    //道具升级
    public static int[] itemuprate = new int[5];
    /// <summary>
    /// loadGameData sets every entry to true regardless of saved data.
    /// </summary>
    public static bool[] isopeneditem=new bool[5];

    //开启音乐音效 值
    public static float volume=1f;
    //音效开关
    public static bool effSwitch = true;
    /// <summary>
    /// Ten entries loaded by a fixed loop of 10 in loadGameData.
    /// </summary>
    public static int[] openFunctionSt = new int[10];

    //首次开启竞速模式
    public static bool isFirstFastMode = false;

    //失败计数器
    public static int[] failRankNum = new int[130];

    //新功能按钮
    public static bool[] isShowedNewFunction = new bool[6];

    /// <summary>
    /// chaozhi and vip are saved as strings and parsed back with long.Parse; chaozhi_mark is a
    /// plain int key.
    /// </summary>
    public static int chaozhi_mark = 0;
    public static long chaozhi = 0;
    public static long vip = 0;
    public static int clearancenum = 0;

    ///最近一次使用复活加的步数
    public static int addFuHuoSteps;

    /// <summary>
    /// true表示胜利关卡 但是还没有击射时间到的 小球  为假说明该关卡胜利
    /// </summary>
    [HideInInspector]
    public bool isGameWin;
    /// <summary>
    /// Set to true by Start each time a level scene begins.
    /// </summary>
    public static bool isEnterGame; 

    /// <summary>
    /// Starts with every level Locked except index 0, which is Ranking; loadGameData then marks
    /// completed levels Ranked.
    /// </summary>
    public static Rankbutton.State[] rankbuttons_st= new Rankbutton.State[26*5];

    public static long exitTimeSec;
    public static bool isUpdateLastTimes;

    /// <summary>
    /// Layer used by the aiming raycasts against the ground plane.
    /// </summary>
    public LayerMask m_goundLayer;
    public LayerMask layer_clock;

    /// <summary>
    /// Helper jelly of type Simulation that sits at Gun.simulationStayPos and is launched alongside
    /// each normal shot with a stronger impulse.
    /// </summary>
    [HideInInspector]
    public Jelly m_SimulationJelly = null;
    /// <summary>
    /// The jelly loaded in the gun; UpdateShootJelly replaces it once it lands, and item use
    /// destroys and recreates it.
    /// </summary>
    [HideInInspector]
    public Jelly m_getShootJelly = null;
    /// <summary>
    /// The jelly waiting at nextJellyPos; addShootJelly normally promotes it to the shot.
    /// </summary>
    [HideInInspector]
    public Jelly m_nextsj = null;
    [HideInInspector]
    public Jelly lastShootJ;

    /// <summary>
    /// Set in Awake; other members reach the running level through it, for example isPowerMax.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// Aim point projected 5 units from the shot toward the touch point; updateWinShootJelly also
    /// reuses it for the reward jellies.
    /// </summary>
    private Vector3 getShootPosition;
    private Vector3 getSimulationShootPos;
    private bool isTurn;
    /// <summary>
    /// Position in the level's shot script: the current shot comes from index shootIndex and the
    /// next one from shootIndex + 1.
    /// </summary>
    private int shootIndex;
    /// <summary>
    /// Extra Iron shots still owed after a TimeMode power shot; addShootJelly consumes one per
    /// promoted shot.
    /// </summary>
    private int spShootNum;
    /// <summary>
    /// Iron shots fired in TimeMode, kept so they can be destroyed as soon as a non-Iron shot is
    /// fired.
    /// </summary>
    private ArrayList list_fastMode_shooticon;
    [HideInInspector]
    public Vector3 targetpos;

    /// <summary>
    /// Runs once before any static member is used, after the field initializers, so the arrays
    /// already have their sizes here.
    /// </summary>
    static GameManager()
    { 
        PLATFORM_ANDROID   = true;
        TUISONG_ANDROID= false;

        TUISONG_FUHUO = false;

        ISDEMO = false;

        ISNOPAYLIBAO2 = false;

        isSmartTV = false;


        // Every level starts Locked and every rankDifficulty starts at -1, which loadGameData also
        // uses for levels without a saved entry.
        for (int i = 0; i < rankbuttons_st.Length; i++)
        {
            rankbuttons_st[i] = global::Rankbutton.State.Locked;
            
        }
        for (int i = 0; i < rankDifficulty.Length; i++)
        {
            rankDifficulty[i] = -1;
        }
        rankbuttons_st[0] = global::Rankbutton.State.Ranking;


        // Allows the first call to loadGameData to read PlayerPrefs.
        isLoadGameData = true;
    }

    /// <summary>
    /// 获取分数应有的分数
    /// </summary>
    /// <param name="score"></param>
    [HideInInspector]
    public void addScore(int score)
    {
        // The parameter shadows the field, so this.score is the level total and score is the
        // amount just earned.
        this.score += score;

        accumulativeScore += score;
        Achievement.updateAchRate((int)AchievementsType.playFewScore, accumulativeScore);
        // The 40000 and 60000 thresholds are tested on the level total, not the lifetime total, so
        // they can fire on every call once passed.
        if (this.score > 40000)
        {
            Achievement.updateAchRate((int)AchievementsType.one_time_score, 1);
        }
        if (this.score > 60000)
        {
            Achievement.updateAchRate((int)AchievementsType.greeatThan_6wscore, 1);
        }

        Achievement.updateAchRate((int)AchievementsType.greeatThan_2wscore, accumulativeScore);

        // Only the lifetime total is persisted here; the level score lives in memory.
        PlayerPrefs.SetInt("accumulativeScore", accumulativeScore);

        // Passes the increment, not the total, to the star-rating progress.
        RankData.updateC_StarRate(RankData.CommentonStarType.score, score);
    
    
    }

    //获取总的星星数目
    public static int getAllStarNum()
    {
        // Adds up the stars of all 130 levels, then the separately stored "AD_Star_count" value,
        // which defaults to 0.
        int num = 0;
        for (int i = 0; i < rankStarNum.Length; i++)
        {
            num += rankStarNum[i];
        }
        int numAD = PlayerPrefs.GetInt("AD_Star_count", 0);
        return num + numAD;
    }

    //　判断是否可以升级　
    public static bool isCanUpStarLv() 
    {
        // Level 5 is the cap, so maxStarLvUpNum is read only at indices 0 to 4; at level 2, for
        // example, 86 total stars are needed.
        if (rankStarLv < 5)
        {
            int starnum = GameManager.getAllStarNum();
            if (starnum >= maxStarLvUpNum[rankStarLv])
            {
                return true;
            }
        }
        return false;
    }

    //升级
    public static void upStarLv()
    {
        // Does not check isCanUpStarLv itself, so callers are expected to test it first; each
        // unlock is saved only the first time its flag flips.
        rankStarLv++;
        if (rankStarLv > 0 && !isRankStarItemOpen[0])
        {
            isRankStarItemOpen[0] = true;
            PlayerPrefs.SetString("isRankStarItemOpen0", isRankStarItemOpen[0].ToString());
        }
        if (rankStarLv > 2 && !isRankStarItemOpen[1])
        {
            isRankStarItemOpen[1] = true;
            PlayerPrefs.SetString("isRankStarItemOpen1", isRankStarItemOpen[1].ToString());
        }
        if (rankStarLv > 4 && !isRankStarItemOpen[2])
        {
            isRankStarItemOpen[2] = true;
            PlayerPrefs.SetString("isRankStarItemOpen2", isRankStarItemOpen[2].ToString());
        }
        PlayerPrefs.SetInt("rankStarLv", rankStarLv);

    }

    //累加当前关卡失败次数
    public static void updateLoseGameNum()  
    {
        // Indexed by RankData.rank, so it counts losses on the level currently being played.
        loseGameNum[RankData.rank]++;
        PlayerPrefs.SetInt("loseGameNum" + RankData.rank, loseGameNum[RankData.rank]);
    }

    public static void updateGlobalDifficulty(bool isBoss)  //全局难度
    {
        // The check also records this level's result in the rating counters, so calling it twice
        // counts the level twice.
        int ret= isCanUpdateGlobalDifficulty(isBoss);
        if (isBoss)
        {
            // Result 1 lowers the difficulty and 2 raises it, each only inside 0 to 3 and each
            // resetting that side's counters; at a bound the counters keep growing.
            if (ret == 1)
            {
                if (globalDifficulty_boss > 0)
                {
                    globalDifficulty_boss--;
                    resBossRatingData();
                    PlayerPrefs.SetInt("globalDifficulty_boss", globalDifficulty_boss);
                }
            }
            else if (ret == 2)
            {
                if (globalDifficulty_boss < 3)
                {
                    globalDifficulty_boss++;
                    resBossRatingData();
                    PlayerPrefs.SetInt("globalDifficulty_boss", globalDifficulty_boss);
                }
            }
        }
        else
        {
            if (ret == 1)
            {
                if (globalDifficulty > 0)
                {
                    globalDifficulty--;
                    resRatingData();
                    PlayerPrefs.SetInt("globalDifficulty", globalDifficulty);
                }
            }
            else if (ret == 2)
            {
                if (globalDifficulty < 3)
                {
                    globalDifficulty++;
                    resRatingData();
                    PlayerPrefs.SetInt("globalDifficulty", globalDifficulty);
                }

            }
        }
    }

    //  检查是否可以更新全局难度
    public static int isCanUpdateGlobalDifficulty(bool isboss) 
    {
        // Buckets the current level by its loss count, then tests the counters. For example, a
        // non-boss level below rank 20 with 2 losses adds a "b", while the same 2 losses on rank
        // 30 add an "a".
        int num = loseGameNum[RankData.rank];

        //前20关
        if (RankData.rank <20 && !isboss)
        {
            // Below rank 20 every extra loss drops one bucket, so 0 losses is "s" and 4 or more is
            // "d"; later levels and every boss level use wider ranges (0 to 1 is "s", 9 or more is
            // "d").
            if (num == 0)
                addRatingNum("s", isboss);
            else if (num == 1)
                addRatingNum("a", isboss);
            else if (num == 2)
                addRatingNum("b", isboss);
            else if (num == 3)
                addRatingNum("c", isboss);
            else if (num >= 4)
                addRatingNum("d", isboss);
        }
        else//其余关卡
        {
            //失败次数从小到达  等级逐渐降低

            if (num >= 0 && num < 2)
                addRatingNum("s", isboss);
            else if (num == 2)
                addRatingNum("a", isboss);
            else if (num >= 3 && num < 6)
                addRatingNum("b", isboss);
            else if (num >= 6 && num < 9)
                addRatingNum("c", isboss);
            else if (num >= 9)
                addRatingNum("d", isboss);

        }

        // The raise test is checked first, so if both tests pass the result is 1.
        if (isUpGlobalDifficulty())
        {
            return 1;
        }
        else if (isDownGlobalDifficulty())
        {
            return 2;        
        }
        return 0;
    }

    //是否增加难度
    private static bool isUpGlobalDifficulty() 
    {
        // Both tests read the normal and the boss counters together, so boss results can decide a
        // normal call and the reverse. Example: s = 1, a = 2, c = 0 gives 1 + 2 - 0 = 3 and
        // returns true.
        if ((rating_s + rating_a - rating_c >= 3) || (rating_boss_s + rating_boss_a - rating_boss_c >= 3))
        {
            return true;
        }
        else if (rating_s  >= 2 || rating_boss_s >= 2)
        {
            return true;
        }
        else if (rating_a >= 3 || rating_boss_a >= 3)
        {
            return true;
        }
        return false;
    }

    //是否降低难度
    private static bool isDownGlobalDifficulty() 
    {
        // A single "d" or two "c" results on either side are enough to return true.
        if (rating_c >= 2 || rating_boss_c >= 2)
        {
            return true;
        }
        else if (rating_d >= 1 || rating_boss_d >= 1)
        {
            return true;
        }
        else if ((rating_c - rating_a - rating_s >= 3) || (rating_boss_c - rating_boss_a - rating_boss_s >= 3))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the bucket letter by CompareTo; a letter other than s, a, b, c or d changes no
    /// counter, but all five values are still written back.
    /// </summary>
    private static void addRatingNum(string s, bool isboss)
    {

        if (isboss)
        {
            if (s.CompareTo("s") == 0)
                rating_boss_s = rating_boss_s + 1;
            else if (s.CompareTo("a") == 0)
                rating_boss_a = rating_boss_a + 1;
            else if (s.CompareTo("b") == 0)
                rating_boss_b = rating_boss_b + 1;
            else if (s.CompareTo("c") == 0)
                rating_boss_c = rating_boss_c + 1;
            else if (s.CompareTo("d") == 0)
                rating_boss_d = rating_boss_d + 1;
            PlayerPrefs.SetInt("rating_boss_s", rating_boss_s);
            PlayerPrefs.SetInt("rating_boss_a", rating_boss_a);
            PlayerPrefs.SetInt("rating_boss_b", rating_boss_b);
            PlayerPrefs.SetInt("rating_boss_c", rating_boss_c);
            PlayerPrefs.SetInt("rating_boss_d", rating_boss_d);
        }
        else
        {
            if (s.CompareTo("s") == 0)
                rating_s = rating_s + 1;
            else if (s.CompareTo("a") == 0)
                rating_a = rating_a + 1;
            else if (s.CompareTo("b") == 0)
                rating_b = rating_b + 1;
            else if (s.CompareTo("c") == 0)
                rating_c = rating_c + 1;
            else if (s.CompareTo("d") == 0)
                rating_d = rating_d + 1;
            PlayerPrefs.SetInt("rating_s", rating_s);
            PlayerPrefs.SetInt("rating_a", rating_a);
            PlayerPrefs.SetInt("rating_b", rating_b);
            PlayerPrefs.SetInt("rating_c", rating_c);
            PlayerPrefs.SetInt("rating_d", rating_d);
        }

    }

    /// <summary>
    /// Zeroes and persists the five normal counters; updateGlobalDifficulty calls it only when
    /// globalDifficulty actually changes.
    /// </summary>
    public static void resRatingData() 
    {
        rating_s = 0;
        rating_a = 0;
        rating_b = 0;
        rating_c = 0;
        rating_d = 0;
        PlayerPrefs.SetInt("rating_s", rating_s);
        PlayerPrefs.SetInt("rating_a", rating_a);
        PlayerPrefs.SetInt("rating_b", rating_b);
        PlayerPrefs.SetInt("rating_c", rating_c);
        PlayerPrefs.SetInt("rating_d", rating_d);
    }

    public static void resBossRatingData()
    {
        rating_boss_s = 0;
        rating_boss_a = 0;
        rating_boss_b = 0;
        rating_boss_c = 0;
        rating_boss_d = 0;
        PlayerPrefs.SetInt("rating_boss_s", rating_boss_s);
        PlayerPrefs.SetInt("rating_boss_a", rating_boss_a);
        PlayerPrefs.SetInt("rating_boss_b", rating_boss_b);
        PlayerPrefs.SetInt("rating_boss_c", rating_boss_c);
        PlayerPrefs.SetInt("rating_boss_d", rating_boss_d);
    }

	/// <summary>
	/// 增加金币
	/// </summary>
	/// <param name="g">数量 可以为负数</param>
	public static void addGold(int g)
	{
		// Accepts negative amounts; the same signed amount is passed to Achievement2 before the
		// new total is saved.
		gold += g;

		Achievement2.addcondition((int)Achievement2Type.cost, g, false);

		PlayerPrefs.SetInt("gold", gold);
	
	}

    //消耗步数 或 体力等 
    /// <summary>
    /// 减体力
    /// </summary>
    /// <returns></returns>
    public static bool downStrength() 
    {
        // Returns false and changes nothing when strength is 0.
        if (GameManager.strength > 0)
        {

            // Above the cap the timer restarts from now. At exactly the cap it restarts and is
            // then moved 30 minutes later; below the cap it only moves 30 minutes later. Example:
            // strength 5 of 5 stores now + 1,800,000 ms and leaves 4.
            if (GameManager.strength > GameManager.strengthMax)
            {
                resTiliTime();
            }
            else
            {
                //体力到上限之前不满5点记时
                if (GameManager.strength == GameManager.strengthMax)
                {
                    resTiliTime();
                }
                downTiliMills(1);
            }

            GameManager.strength--;

            PlayerPrefs.SetInt("strength", GameManager.strength);

            return true;
        }

        return false;
    }
    //体力不足的次数
    public static void addExhaustion_num()
    {
        exhaustion_num++;
        PlayerPrefs.SetInt("exhaustion_num", exhaustion_num);
    }

    //更新时间

    public static void updateTiliTime()
    {
    }

    public static void resTiliTime()
    {
        // Stores the current local time as milliseconds since the Unix epoch, saved as a string
        // because PlayerPrefs has no double type.
        tilimills = (System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalMilliseconds;

        PlayerPrefs.SetString("tilimills", tilimills.ToString());
    }

    //减去时间  30分钟为单位 
    public static void downTiliMills(int num)
    {
        // Each unit moves the stored time 30 * 60 * 1000 = 1,800,000 ms later; upTiliMills moves
        // it the same amount earlier.
        tilimills = tilimills + (30 * 60  * num) * 1000;
        Debug.Log("减体力了");
        PlayerPrefs.SetString("tilimills", tilimills.ToString());
    }

    //加上时间
    public static void upTiliMills(int num)
    {
        tilimills = tilimills - (30 * 60 * num) * 1000;
        Debug.Log("加体力了");
        PlayerPrefs.SetString("tilimills", tilimills.ToString());

    }

    //24小时时间
    public static void resBossLockTime()
    {
        // Stores the time this call happened; isOpenBossLock measures from it.
        bosslockmills = (System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
        PlayerPrefs.SetString("bosslockmills", bosslockmills.ToString());
    }
    public static  bool isOpenBossLock() 
    {
        // Subtracting 8.64E7 ms, which is 24 hours, returns true once a full day has passed since
        // resBossLockTime; with bosslockmills still 0 it returns true.
        double now = (System.DateTime.Now - new System.DateTime(1970, 1, 1)).TotalMilliseconds-8.64E7;

        if (now >= bosslockmills)
        {
            return true;
        }
        
        return false;
    }

    public static void addFailRankNum(int rank) 
    {
        // Persisted under "failRankNum" plus the rank; Start reads these counters for the early
        // levels.
        failRankNum[rank]++;
        PlayerPrefs.SetInt("failRankNum" + rank, failRankNum[rank]);
    }


    //-----------------TD--------------------------
    public static void addTDGAMission(string st)
    {
        if (!PLATFORM_ANDROID)
        {
            return;
        }
    }

    public static void addClearanceNum_TD()
    {
        if (!PLATFORM_ANDROID)
        {
            return;
        }
    }

    public static void addLastSteps_TD()
    {
        if (!PLATFORM_ANDROID)
        {
            return;
        }
    }

	public static void initTD_StartGame()
	{
	}

	public static void addTD_StartGameEnter(string s)
	{
        if (!PLATFORM_ANDROID)
        {
            return;
        }
	}

    public static void addTD_StartGameQuit(string s)
    {
        if (!PLATFORM_ANDROID)
        {
            return;
        }
    }

    public static void addTD_EndGameInQuit()
    {
        if (!PLATFORM_ANDROID)
        {
            return;
        }
    }

    public static void addTD_EndGameInBreakOff()
    {
        if (!PLATFORM_ANDROID)
        {
            return;
        }
    }

    public static void addTD_ConsumeInfo(string s_stage, string info)
    {
        if (!PLATFORM_ANDROID)
        {
            return;
        }
    }

    #region 其他
    //限时模式能源最大100  其他最大30
    public float getMaxPowerNum()
    {
        // Energy cap: 100 in TimeMode and 30 in every other mode.
        if (RankData.instance.gamemode == RankData.GameMode.TimeMode)
        {
            return 100;
        }
        else
        {
            return 30;
        }
    }
    public void addPowerNum()
    {
        // In StepMode energy grows only after the first star level and once a star function is
        // selected; other modes always grow by one up to the cap.
        if (RankData.instance.gamemode == RankData.GameMode.StepMode)
        {
            if (rankStarLv == 0 || StarsFunction.starsFunctionSelectIndex == -1)
            {
                return;
            }
        }
        if (powerNum < getMaxPowerNum())
        {
            powerNum++;
        }
    }
    #endregion

    

    /// <summary>
    /// Cleared partway through loadGameData, so later calls return at once and saved values are
    /// read only once per process.
    /// </summary>
    public static bool isLoadGameData = true;
    /// <summary>
    /// 读取游戏进度
    /// </summary>
    public static void loadGameData()
    {
        if (!isLoadGameData)
        {
            return;
        }

        // Keys missing from PlayerPrefs read as 0 for ints and as an empty string for strings,
        // which is why most string reads below are tested against string.Empty before bool.Parse.
        gamelv = PlayerPrefs.GetInt("gamelv");

        for (int i = 0; i < 26 * 5; i++)
        {
            for (int j = 0; j < 3; j++)
			{
                // Reads 130 x 3 keys named "c_StarMark" plus the level and slot; bool.Parse
                // accepts the "True"/"False" text written by bool.ToString.
                string st_mark = PlayerPrefs.GetString("c_StarMark" + i + "_" + j);

                if (st_mark.CompareTo(string.Empty) != 0)
                {
                    c_StarMark[i,j] = bool.Parse(st_mark);

                }   
			}
        }
        CollectStars.lastStarsNum = PlayerPrefs.GetInt("lastStarsNum");
        disembarkDay = PlayerPrefs.GetInt("disembarkDay");
        // When a saved value exists it is loaded and then overwritten: set_drlibao_st(1) always
        // runs, and a roll below 30 out of 0 to 99 (30 % of cases) sets 2 instead.
        if (PlayerPrefs.HasKey("drlibao_st"))
        {
            ItemShop.drlibao_st = PlayerPrefs.GetInt("drlibao_st");
            int num = UnityEngine.Random.Range(0, 100);
            ItemShop.set_drlibao_st(1);
            if (num < 30)
            {
                ItemShop.set_drlibao_st(2);
            }
        }
        else
        {
            ItemShop.drlibao_st = 0;
        }
        ItemShop.drlibaobuynum = PlayerPrefs.GetInt("drlibaobuynum");
        // Activity data is loaded at this point, between the shop values and the new-function
        // flags.
        Huodong.loadHuoDongData();
        for (int i = 0; i < isShowedNewFunction.Length; i++)
        {
            if (PlayerPrefs.HasKey("isShowedNewFunction" + i))
            {
                isShowedNewFunction[i] = bool.Parse(PlayerPrefs.GetString("isShowedNewFunction"+i));
            }
        }

        if (PlayerPrefs.HasKey("isGodRegistration"))
        {
            isGodRegistration = bool.Parse(PlayerPrefs.GetString("isGodRegistration"));
        }
        if (PlayerPrefs.HasKey("isFirstFastMode"))
        {
            isFirstFastMode = bool.Parse(PlayerPrefs.GetString("isFirstFastMode"));
        }
        

        push_libaoRate = PlayerPrefs.GetInt("push_libaoRate");


        for (int i = 0; i < isBuyed_libao.Length; i++)
        {
            if (PlayerPrefs.HasKey("isBuyed_libao"+i))
            {
                isBuyed_libao[i] = bool.Parse(PlayerPrefs.GetString("isBuyed_libao" + i));
            }
        }

        

        // These flags are forced open; no saved value is read for them.
        for (int i = 0; i < isopeneditem.Length; i++)
        {
            isopeneditem[i] = true;
        }

        // The flag is cleared before the remaining keys are read, so an exception in the rest of
        // this method would not lead to a second read.
        isLoadGameData = false;

		if(PlayerPrefs.HasKey("starsFunctionSelectIndex"))
		{
			StarsFunction.starsFunctionSelectIndex = PlayerPrefs.GetInt("starsFunctionSelectIndex");
		}

        // -1 marks that no animation rate has been saved.
        if (PlayerPrefs.HasKey("GameAniRate"))
        {
            Animationscripts.GameAniRate = PlayerPrefs.GetInt("GameAniRate");
        }
        else
        {
            Animationscripts.GameAniRate = -1;
        }

        rankStarLv = PlayerPrefs.GetInt("rankStarLv");

        for (int i = 0; i < isRankStarItemOpen.Length; i++)
        {
            string st = PlayerPrefs.GetString("isRankStarItemOpen" + i);
            if (st.CompareTo(string.Empty) != 0)
            {
                isRankStarItemOpen[i] = bool.Parse(st);
            }
        }

        // Creating the timestamp here also writes the "tilimills" key, so the read near the end of
        // this method always finds a value.
        if (!PlayerPrefs.HasKey("tilimills"))
        {
            resTiliTime();
        }

        accumulativeScore = PlayerPrefs.GetInt("accumulativeScore");

        for (int i = 0; i < rankHighScore.Length; i++)
        {
            rankHighScore[i] = PlayerPrefs.GetInt("rankHighScore" + i);
        }

        for (int i = 0; i < rankStarNum.Length; i++)
        {
            rankStarNum[i] = PlayerPrefs.GetInt("rankStarNum" + i);
        }

		// Missing gold key gives 0, the same value GetInt would return on its own.
		if(!PlayerPrefs.HasKey("gold"))
		{
			gold = 0;
		}
		else
		{
			gold = PlayerPrefs.GetInt("gold");
		}

        for (int i = 0; i < teachingMark.Length; i++)
        {
            string st = PlayerPrefs.GetString("teachingMark" + i);
            if (st.CompareTo(string.Empty) != 0)
            {
                teachingMark[i] = bool.Parse(st);
            }
        }

        // A new player starts with 5 strength and a cap of 5.
        if (PlayerPrefs.HasKey("strength"))
        {
            strength = PlayerPrefs.GetInt("strength");
        }
        else
        {
            strength = 5;
        }
        if (PlayerPrefs.HasKey("strengthMax"))
        {
            strengthMax = PlayerPrefs.GetInt("strengthMax");
        }
        else
        {
            strengthMax = 5;
        }
        if (PlayerPrefs.HasKey("fuHuoDrugNum"))
        {
            fuHuoDrugNum = PlayerPrefs.GetInt("fuHuoDrugNum");
        }
        else
        {
            fuHuoDrugNum = 0;
        }

        chaozhi_mark = PlayerPrefs.GetInt("chaozhi_mark");
        // The same string variable is reused for "chaozhi" and "vip"; each is parsed only when its
        // key holds text.
        string chaozhi_st = PlayerPrefs.GetString("chaozhi");
        if (chaozhi_st.CompareTo(string.Empty) != 0)
        {
            chaozhi = long.Parse(chaozhi_st);
        }

        chaozhi_st = PlayerPrefs.GetString("vip");
        if (chaozhi_st.CompareTo(string.Empty) != 0)
        {
            vip = long.Parse(chaozhi_st);
        }


        // Plain counters; missing keys give 0.
        frequency_itemflame = PlayerPrefs.GetInt("frequency_itemflame");
        frequency_itemlb = PlayerPrefs.GetInt("frequency_itemlb");
        frequency_itemmagic = PlayerPrefs.GetInt("frequency_itemmagic");
        frequency_itemtime = PlayerPrefs.GetInt("frequency_itemtime");
        frequency_sceneObstacle = PlayerPrefs.GetInt("frequency_sceneObstacle");
        frequency_Clearance = PlayerPrefs.GetInt("frequency_Clearance");
        frequency_Clearance_dif = PlayerPrefs.GetInt("frequency_Clearance_dif");
        frequency_Clearanceboss_dif = PlayerPrefs.GetInt("frequency_Clearanceboss_dif");

		frequency_Clearance_s1 = PlayerPrefs.GetInt("frequency_Clearance_s1");
		frequency_Clearance_s2 = PlayerPrefs.GetInt("frequency_Clearance_s2");
		frequency_Clearance_s3 = PlayerPrefs.GetInt("frequency_Clearance_s3");
		frequency_Clearance_s4 = PlayerPrefs.GetInt("frequency_Clearance_s4");
		frequency_Clearance_s5 = PlayerPrefs.GetInt("frequency_Clearance_s5");


        // One loop restores three per-level arrays: isRanked, isBossRanked and masterRankMark.
        for (int i = 0; i < isRanked.Length; i++)
        {
            string st = PlayerPrefs.GetString("isRanked" + i);
            if (st.CompareTo(string.Empty) != 0)
            {
                isRanked[i] = bool.Parse(st);
            }

            string st1 = PlayerPrefs.GetString("isBossRanked" + i);
            if (st1.CompareTo(string.Empty) != 0)
            {
                isBossRanked[i] = bool.Parse(st1);
            }

            masterRankMark[i] = PlayerPrefs.GetInt("masterRankMark" + i);
        }

        loseGamefrequency = PlayerPrefs.GetInt("loseGamefrequency");
        hitfrequency_snail = PlayerPrefs.GetInt("hitfrequency_snail");
        hitfrequency_ice = PlayerPrefs.GetInt("hitfrequency_ice");
        hitfrequency_box = PlayerPrefs.GetInt("hitfrequency_box");
        hitfrequency_imp = PlayerPrefs.GetInt("hitfrequency_imp");
        hitfrequency_star = PlayerPrefs.GetInt("hitfrequency_star");


        // Reads a fixed 10 entries, matching the length of openFunctionSt.
        for (int i = 0; i < 10; i++)
        {
            openFunctionSt[i] = PlayerPrefs.GetInt("openFunctionSt" + i);
        }

        for (int i = 0; i < isUpGun.Length; i++)
        {
            string st = PlayerPrefs.GetString("isUpGun" + i);
            if (st.CompareTo(string.Empty) != 0)
            {
                isUpGun[i] = bool.Parse(st);
            }
        }

        for (int i = 0; i < itemuprate.Length; i++)
        {
            itemuprate[i] = PlayerPrefs.GetInt("itemuprate" + i);
        }

        for (int i = 0; i < isqd.Length; i++)
        {
            string st = PlayerPrefs.GetString("isqd" + i);
            if (st.CompareTo(string.Empty) != 0)
            {
                isqd[i] = bool.Parse(st);
            }
        }

        qdday = PlayerPrefs.GetInt("qdday");

        // lasttimes is stored as a string because it is a long; updateLastTimes compares it with
        // getNowDays.
        string st2=PlayerPrefs.GetString("lasttimes");
        if (st2.CompareTo(string.Empty) != 0)
        {
            lasttimes = long.Parse(st2);
        }

        timeclocknum = PlayerPrefs.GetInt("timeclocknum");

        itemnum_lb = PlayerPrefs.GetInt("itemnum_lb");
        itemnum_flame = PlayerPrefs.GetInt("itemnum_flame");
        itemnum_magic = PlayerPrefs.GetInt("itemnum_magic");
        itemnum_line = PlayerPrefs.GetInt("itemnum_line");
        itemnum_step = PlayerPrefs.GetInt("itemnum_step");
        itemnum_wild = PlayerPrefs.GetInt("itemnum_wild");
        itemnum_time = PlayerPrefs.GetInt("itemnum_time");
        itemnum_clean = PlayerPrefs.GetInt("itemnum_clean");
        itemnum_tili = PlayerPrefs.GetInt("itemnum_tili");

        for (int i = 0; i < tastRate.Length; i++)
        {
            tastRate[i] = PlayerPrefs.GetInt("tastRate" + i);
        }


        for (int i = 0; i < tastMaxRate.Length; i++)
        {
            tastMaxRate[i] = PlayerPrefs.GetInt("tastMaxRate" + i);
        }

        for (int i = 0; i < taskisReceive.Length; i++)
        {
            string st = PlayerPrefs.GetString("taskisReceive" + i);
            if (st.CompareTo(string.Empty) != 0)
            {
                taskisReceive[i] = bool.Parse(st);
            }
        }

        for (int i = 0; i < tastbranch_id.Length; i++)
        {
            tastbranch_id[i] = PlayerPrefs.GetInt("tastbranch_id" + i);
        }

		// Restores the scene id kept on Mainmenu.
		Mainmenu.sceneID = PlayerPrefs.GetInt("Mainmenu.sceneID");

        if (PlayerPrefs.HasKey("volume"))
        {
            volume = PlayerPrefs.GetFloat("volume");
        }
        else
        {
            volume = 1;
        }
        // Applies the saved volume globally at once, with 1 when no value exists.
        AudioListener.volume = volume;

        int rankedid= -1;

        // Marks each completed level Ranked and remembers the highest one; the loop stops before
        // the last index, so that level is changed only by the step below.
        for (int i = 0; i < rankbuttons_st.Length - 1; i++)
        {
            if (isRanked[i])
            {
                rankbuttons_st[i] = Rankbutton.State.Ranked;
                rankedid = i;
            }
        }

        // The level after the highest completed one becomes Ranking. Example: isRanked true for 0
        // to 4 makes 0 to 4 Ranked and 5 Ranking; with none completed, index 0 keeps Ranking from
        // the static constructor.
        if (rankedid < rankbuttons_st.Length - 1 && rankedid != -1)
        {
            rankbuttons_st[rankedid + 1] = Rankbutton.State.Ranking;
        }

        if (PlayerPrefs.HasKey("effSwitch"))
        {
	      effSwitch = bool.Parse(PlayerPrefs.GetString("effSwitch"));
        }
        else
        {
            effSwitch = true;
        }

        if (PlayerPrefs.HasKey("isopenwelfareb"))
        {
            isopenwelfareb = bool.Parse(PlayerPrefs.GetString("isopenwelfareb"));
        }
        if (PlayerPrefs.HasKey("isReceiveWelfare"))
        {
            isReceiveWelfare = bool.Parse(PlayerPrefs.GetString("isReceiveWelfare"));
        }
        if (PlayerPrefs.HasKey("isReceive_1fen"))
        {
            isReceive_1fen = bool.Parse(PlayerPrefs.GetString("isReceive_1fen"));
        }
        // Default of 10 when the key is missing.
        if (PlayerPrefs.HasKey("receiveWelfarenum"))
        {
            receiveWelfarenum = PlayerPrefs.GetInt("receiveWelfarenum");
        }
        else
        {
            receiveWelfarenum = 10;
        }


        // exhaustion_num, isPush_libao1 and isPush_libao2 use -1 when their keys are missing,
        // matching their field initializers.
        if (PlayerPrefs.HasKey("exhaustion_num"))
        {
            exhaustion_num = PlayerPrefs.GetInt("exhaustion_num");
        }
        else
        {
            exhaustion_num = -1;
        }
        if (PlayerPrefs.HasKey("isPush_libao1"))
        {
            isPush_libao1 = PlayerPrefs.GetInt("isPush_libao1");
        }
        else
        {
            isPush_libao1 = -1;
        }
        if (PlayerPrefs.HasKey("isPush_libao2"))
        {
            isPush_libao2 = PlayerPrefs.GetInt("isPush_libao2");
        }
        else
        {
            isPush_libao2 = -1;
        }


        // bosslockmills stays 0 when never saved, which makes isOpenBossLock return true.
        if (PlayerPrefs.HasKey("bosslockmills"))
        {
            bosslockmills = double.Parse(PlayerPrefs.GetString("bosslockmills"));
        }


		
			//增加的时候超出上限减少的时候没满上限 发出时间
        if (PlayerPrefs.HasKey("tilimills"))
        {
            tilimills = double.Parse(PlayerPrefs.GetString("tilimills"));
        }

        for (int i = 0; i < bosslockedmark.Length; i++)
        {
            bosslockedmark[i] = PlayerPrefs.GetInt("bosslockedmark" + i);
        }

        if (PlayerPrefs.HasKey("isFirstfuhuo"))
        {
            // The default passed to GetString is never used here, because the key is known to
            // exist.
            isFirstfuhuo = bool.Parse(PlayerPrefs.GetString("isFirstfuhuo",isFirstfuhuo.ToString()));
        }
        else
        {
            isFirstfuhuo = true;
        }

        // The rating counters are loaded only when the difficulty key exists; otherwise they keep
        // their in-memory values and difficulty falls back to 1.
        if (PlayerPrefs.HasKey("globalDifficulty"))
        {
            globalDifficulty = PlayerPrefs.GetInt("globalDifficulty");            
            rating_s = PlayerPrefs.GetInt("rating_s");
            rating_a = PlayerPrefs.GetInt("rating_a");
            rating_b = PlayerPrefs.GetInt("rating_b");
            rating_c = PlayerPrefs.GetInt("rating_c");
            rating_d = PlayerPrefs.GetInt("rating_d");
        }
        else
        {
            globalDifficulty = 1;
        }

        if (PlayerPrefs.HasKey("globalDifficulty_boss"))
        {
            globalDifficulty_boss = PlayerPrefs.GetInt("globalDifficulty_boss");
            rating_boss_s = PlayerPrefs.GetInt("rating_boss_s");
            rating_boss_a = PlayerPrefs.GetInt("rating_boss_a");
            rating_boss_b = PlayerPrefs.GetInt("rating_boss_b");
            rating_boss_c = PlayerPrefs.GetInt("rating_boss_c");
            rating_boss_d = PlayerPrefs.GetInt("rating_boss_d");
        }
        else
        {
            globalDifficulty_boss = 1;
        }
        // rankDifficulty entries without a saved key stay -1, as set in the static constructor.
        for (int i = 0; i < loseGameNum.Length; i++)
        {
            loseGameNum[i] = PlayerPrefs.GetInt("loseGameNum" + i);


            if (PlayerPrefs.HasKey("rankDifficulty" + i))
            {
                rankDifficulty[i] = PlayerPrefs.GetInt("rankDifficulty" + i);
            }
            else
            {
                rankDifficulty[i] = -1;
            }
        }


        // Runs last, after every static value above has been restored.
        Achievement2.initXmlAchievementData();
    }

    //针对版本c 1.3.2  换关卡
    private static void ChangeGameData()
    {
        // Marks every level except the last as Ranking, replacing Locked and Ranked states alike.
        for (int i = 0; i < rankbuttons_st.Length - 1; i++)
        {
            rankbuttons_st[i] = global::Rankbutton.State.Ranking;
        }
    }

    //当前时间的秒数(按每月30天估算)
    public static long getNowSec() 
    {
        // Approximate seconds within the year, treating every month as 30 days; with int terms the
        // largest, 12 months, is 31,104,000 and fits in int before widening to long.
        return System.DateTime.Now.Month * 30 * 24 * 60 * 60 +  System.DateTime.Now.Day * 24 * 60 * 60
        + System.DateTime.Now.Hour * 60 * 60 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
    }

    //计算机的时间天数 
    public static long getNowDays()
    {  
        // Approximate day number, with 365 days per year and 30 per month; updateLastTimes
        // compares it only for inequality.
        return System.DateTime.Now.Year * 365
        + System.DateTime.Now.Month * 30 + System.DateTime.Now.Day;
    }

    //检查是否是新的一天
    public static bool updateLastTimes()
    {
        // Any difference from lasttimes counts as a new day, including a clock set backwards.
        if (GameManager.lasttimes != GameManager.getNowDays())
        {
            return true;
        }
        return false;
       
    }

    //重置能源大小
    public void resPowerNum()
    {
        powerNum = 0;
    }

    /// <summary>
    /// Exact equality works because addPowerNum stops at the cap and never passes it.
    /// </summary>
    public bool isPowerMax() { return powerNum == instance.getMaxPowerNum(); }

    public Jelly getShootJelly()
    {
        return m_getShootJelly;
    }

    /// <summary>
    /// Links a jelly type to the trail prefab that adddShootFX attaches to a fired shot of that
    /// type.
    /// </summary>
    [System.Serializable]
    public class ShootJTailing
    {
        public Jelly.TYPE_ID shootJtype;
        public Transform shootJPre;
    }
    public ShootJTailing[] shootjtailings;
    
    /// <summary>
    /// First matching entry wins; null means the type has no trail.
    /// </summary>
    private Transform FindShootJTailing(Jelly.TYPE_ID j)
    {
        foreach (ShootJTailing s in shootjtailings)
        {
            if (s.shootJtype == j)
            {
                return s.shootJPre;
            }
        }
        return null;
    }
    private GameObject shootFX;// 发射球拖尾
    /// <summary>
    /// Creates at most one trail at a time; it is parented to the shot so it follows the shot's
    /// movement.
    /// </summary>
    private void adddShootFX()
    {
        if (shootFX == null)
        {
            //发射球拖尾
            Transform shootT = FindShootJTailing(m_getShootJelly.m_type);
            if (shootT == null)
            {
                return;
            }

            Transform fx = (Transform)Instantiate(shootT, m_getShootJelly.transform.position, Quaternion.identity);
            shootFX = fx.gameObject;
            shootFX.transform.parent = m_getShootJelly.transform;
        }
    }

    public Transform trans_lastShootFX;
    /// <summary>
    /// Destroys the current trail, then spawns trans_lastShootFX unparented at the shot's position;
    /// nothing is spawned when no shot exists.
    /// </summary>
    public void addLastShootFX()
    {
        if (shootFX != null)
        {
            Destroy(shootFX.gameObject);
        }
        if (m_getShootJelly == null)
        {
            return;
        }
        Transform fx = (Transform)Instantiate(trans_lastShootFX, m_getShootJelly.transform.position, Quaternion.identity);
        shootFX = fx.gameObject;
    }

    public void DestroyShootFX() { 
      if(shootFX!=null)
        Destroy(shootFX.gameObject);
    }

    void Awake()
    {
        // Awake runs before any Start, so other scripts can use instance and this class's audio
        // calls work from the first frame.
        instance = this;
        m_audio = audio;

    }

    public Transform FX_Circle;
    private Circle c;
    public Transform FX_BackInTime;
    public Transform trans_fireFX;                     //火焰果
    public Transform trans_lightFX;                    //闪电球
    public Transform trans_magicFX;                    //魔法葡萄
    public Transform trans_wildFX;                     //百搭造型

    public AudioClip a_clock;
    public AudioClip a_changeshootj;
    public AudioClip a_shootJturn;


    void Start()
    {
        // The order matters: changeShootJellyList must exist before addShootJelly and addNextJelly
        // read it, and initNewJellyType fills newJellyTypes, which getNewType and
        // checkCorrectJellys depend on.
        isEnterGame = true;

        list_fastMode_shooticon = new ArrayList();

        tookingGold = tookGoldNum[RankData.rank];

        // Gravity is pointed along +z for the whole scene, the direction the reward jellies fall
        // in updateWinShootJelly.
        Physics.gravity = new Vector3(0.0f, 0.0f, 9);

        comboSoceAddition = new int[] { 0, 0, 10, 20, 30, 40, 50, 70,100 };

        changeShootJellyList = new ArrayList();
        initNewJellyType();
        // The board must be set up before checkCorrectJellys reads JellysData.m_jellyList.
        JellysData.instance.initJellysData();
        shootIndex = 0;
        checkCorrectJellys();
        addShootJelly(Gun.instance.gunmuzzle_pos);

        // TimeMode uses a farther z for the waiting jelly; this must be set before addNextJelly
        // places it.
        nextJellyPos = new Vector3(1.990752f, 0, 4.01392f);
        if (RankData.instance.gamemode == global::RankData.GameMode.TimeMode)
        {
            nextJellyPos = new Vector3(1.990752f, 0, 10f);
        }
        addNextJelly();

        initWinShootJelly();

        bool isRanksteps = true;

        // Checks ranks 0 to 9 except 4 and 7 for any recorded failure.
        for (int i = 0; i < 10; i++)
        {
            if (i == 4 || i == 7)
            {
                continue;
            }
            if (failRankNum[i] > 0)
            {
                isRanksteps = false;
            }
        }

        // On rank 10 with no such failures, -10 is passed to updateSteps (toShootJelly passes -1
        // per shot); raising failRankNum[0] makes the check fail on every later start.
        if (isRanksteps && RankData.rank == 10)
        {
            JellysData.instance.updateSteps(-10);
            addFailRankNum(0);
        }
    }

    

    #region 随机小球
    public Jelly.TYPE_ID[] newJellyTypes;

    /// <summary>
    /// Builds a random permutation of the level's palette: each pass takes a random remaining entry
    /// and removes it. Example: palette RED, BLUE, GREEN may become GREEN, RED, BLUE.
    /// </summary>
    private void initNewJellyType()
    {

        Jelly.TYPE_ID[] rankJelly = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;

        newJellyTypes = new Jelly.TYPE_ID[rankJelly.Length];

        ArrayList newJellyList = new ArrayList();
        for (int b = 0; b < rankJelly.Length; b++)
        {
            newJellyList.Add(rankJelly[b]);
        }

        // ArrayList.Remove takes out the first equal entry only, so a colour listed twice in the
        // palette can be drawn twice.
        for (int b = 0; b < newJellyTypes.Length; b++)
        {
            Jelly.TYPE_ID newj = (Jelly.TYPE_ID)newJellyList[Random.Range(0, newJellyList.Count)];
            newJellyTypes[b] = newj;
            newJellyList.Remove(newj);
        }

    }

    /// <summary>
    /// Maps a colour to the colour at the same palette index in newJellyTypes; packaged, dyeing, M
    /// and S jellies keep their kind but change colour. Example: with the permutation above, BLUE
    /// becomes RED and Packaging_blue becomes Packaging_red.
    /// </summary>
    public Jelly.TYPE_ID getNewType(Jelly.TYPE_ID type)
    {

        Jelly.TYPE_ID[] rankJelly = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
        // The first palette index matching either the plain type or one of its variant colours
        // decides the result.
        for (int i = 0; i < rankJelly.Length; i++)
        {
            if (rankJelly[i] == type)
            {
                return newJellyTypes[i];
            }
            else if (checkNewPackageType(type) == rankJelly[i])
            {
                return getNewPackageType(newJellyTypes[i]);
            }
            else if (checkNewDeyingType(type) == rankJelly[i])
            {
                return getNewDeyingType(newJellyTypes[i]);
            }
            else if (checkNewM_JellyType(type) == rankJelly[i])
            {
                return getNewM_JellyType(newJellyTypes[i]);
            }
            else if (checkNewS_JellyType(type) == rankJelly[i])
            {
                return getNewS_JellyType(newJellyTypes[i]);
            }
        }
        // Types unrelated to the palette, such as Wild_百搭 or Iron, come back unchanged.
        return type;
    }

    /// <summary>
    /// 输入包装球 对应的颜色并输出 随机球的颜色  输入不是包装球输出null类型的颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Jelly.TYPE_ID checkNewPackageType(Jelly.TYPE_ID type)
    {
        // The check and get pairs below are inverse lookups for seven colours; anything outside a
        // pair's kind maps to Jelly.TYPE_ID.NULL.
        switch (type)
        {
            
            case Jelly.TYPE_ID.Packaging_red:
                return Jelly.TYPE_ID.RED;
            case Jelly.TYPE_ID.Packaging_blue:
                return Jelly.TYPE_ID.BLUE;
            case Jelly.TYPE_ID.Packaging_green:
                return Jelly.TYPE_ID.GREEN;
            case Jelly.TYPE_ID.Packaging_yellow:
                return Jelly.TYPE_ID.YELLOW;
            case Jelly.TYPE_ID.Packaging_white:
                return Jelly.TYPE_ID.WHITE;
            case Jelly.TYPE_ID.Packaging_brown:
                return Jelly.TYPE_ID.BROWN;
            case Jelly.TYPE_ID.Packaging_purple:
                return Jelly.TYPE_ID.PURPLE;
        }
        return Jelly.TYPE_ID.NULL;
    }
    /// <summary>
    /// 输入 随机的 包装球颜色  输出对应包装球颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private Jelly.TYPE_ID getNewPackageType(Jelly.TYPE_ID type)
    {
        switch (type)
        {
            case Jelly.TYPE_ID.RED:
                return Jelly.TYPE_ID.Packaging_red;
            case Jelly.TYPE_ID.BLUE:
                return Jelly.TYPE_ID.Packaging_blue;
            case Jelly.TYPE_ID.GREEN:
                return Jelly.TYPE_ID.Packaging_green;
            case Jelly.TYPE_ID.YELLOW:
                return Jelly.TYPE_ID.Packaging_yellow;
            case Jelly.TYPE_ID.WHITE:
                return Jelly.TYPE_ID.Packaging_white;
            case Jelly.TYPE_ID.BROWN:
                return Jelly.TYPE_ID.Packaging_brown;
            case Jelly.TYPE_ID.PURPLE:
                return Jelly.TYPE_ID.Packaging_purple;
        }
        return Jelly.TYPE_ID.NULL;
    }

    /// <summary>
    /// 输入染料球 对应的颜色并输出 随机球的颜色  输入不是染料球输出null类型的颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private Jelly.TYPE_ID checkNewDeyingType(Jelly.TYPE_ID type)
    {
        switch (type)
        {
            case Jelly.TYPE_ID.Dyeing_染色红:
                return Jelly.TYPE_ID.RED;
            case Jelly.TYPE_ID.Dyeing_染色蓝:
                return Jelly.TYPE_ID.BLUE;
            case Jelly.TYPE_ID.Dyeing_染色绿:
                return Jelly.TYPE_ID.GREEN;
            case Jelly.TYPE_ID.Dyeing_染色黄:
                return Jelly.TYPE_ID.YELLOW;
            case Jelly.TYPE_ID.Dyeing_染色白:
                return Jelly.TYPE_ID.WHITE;
            case Jelly.TYPE_ID.Dyeing_染色灰:
                return Jelly.TYPE_ID.BROWN;
            case Jelly.TYPE_ID.Dyeing_染色紫:
                return Jelly.TYPE_ID.PURPLE;
        }
        return Jelly.TYPE_ID.NULL; 
    }

    /// <summary>
    ///输入 随机的 染料球颜色  输出对应染料球颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private Jelly.TYPE_ID getNewDeyingType(Jelly.TYPE_ID type)
    {
        switch (type)
        {
            case Jelly.TYPE_ID.RED:
                return Jelly.TYPE_ID.Dyeing_染色红;
            case Jelly.TYPE_ID.BLUE:
                return Jelly.TYPE_ID.Dyeing_染色蓝;
            case Jelly.TYPE_ID.GREEN:
                return Jelly.TYPE_ID.Dyeing_染色绿;
            case Jelly.TYPE_ID.YELLOW:
                return Jelly.TYPE_ID.Dyeing_染色黄;
            case Jelly.TYPE_ID.WHITE:
                return Jelly.TYPE_ID.Dyeing_染色白;
            case Jelly.TYPE_ID.BROWN:
                return Jelly.TYPE_ID.Dyeing_染色灰;
            case Jelly.TYPE_ID.PURPLE:
                return Jelly.TYPE_ID.Dyeing_染色紫;
        }
        return Jelly.TYPE_ID.NULL;
    }

    /// <summary>
    /// 输入 M 球 对应的颜色并输出 随机球的颜色  输入不是M球输出null类型的颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Jelly.TYPE_ID checkNewM_JellyType(Jelly.TYPE_ID type)
    {
        switch (type)
        {
            case Jelly.TYPE_ID.M_Red:
                return Jelly.TYPE_ID.RED;
            case Jelly.TYPE_ID.M_Blue:
                return Jelly.TYPE_ID.BLUE;
            case Jelly.TYPE_ID.M_Green:
                return Jelly.TYPE_ID.GREEN;
            case Jelly.TYPE_ID.M_Yellow:
                return Jelly.TYPE_ID.YELLOW;
            case Jelly.TYPE_ID.M_White:
                return Jelly.TYPE_ID.WHITE;
            case Jelly.TYPE_ID.M_Brown:
                return Jelly.TYPE_ID.BROWN;
            case Jelly.TYPE_ID.M_Purple:
                return Jelly.TYPE_ID.PURPLE;
        }
        return Jelly.TYPE_ID.NULL;
    }
    /// <summary>
    ///输入 随机的 M球颜色  输出对应M球颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Jelly.TYPE_ID getNewM_JellyType(Jelly.TYPE_ID type)
    {
        switch (type)
        {

            case Jelly.TYPE_ID.RED:
                return Jelly.TYPE_ID.M_Red;
            case Jelly.TYPE_ID.BLUE:
                return Jelly.TYPE_ID.M_Blue;
            case Jelly.TYPE_ID.GREEN:
                return Jelly.TYPE_ID.M_Green;
            case Jelly.TYPE_ID.YELLOW:
                return Jelly.TYPE_ID.M_Yellow;
            case Jelly.TYPE_ID.WHITE:
                return Jelly.TYPE_ID.M_White;
            case Jelly.TYPE_ID.BROWN:
                return Jelly.TYPE_ID.M_Brown;
            case Jelly.TYPE_ID.PURPLE:
                return Jelly.TYPE_ID.M_Purple;
        }
        return Jelly.TYPE_ID.NULL;
    }


    /// <summary>
    /// 输入 S 球 对应的颜色并输出 随机球的颜色  输入不是S球输出null类型的颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Jelly.TYPE_ID checkNewS_JellyType(Jelly.TYPE_ID type)
    {
        switch (type)
        {
            case Jelly.TYPE_ID.S_Red:
                return Jelly.TYPE_ID.RED;
            case Jelly.TYPE_ID.S_Blue:
                return Jelly.TYPE_ID.BLUE;
            case Jelly.TYPE_ID.S_Green:
                return Jelly.TYPE_ID.GREEN;
            case Jelly.TYPE_ID.S_Yellow:
                return Jelly.TYPE_ID.YELLOW;
            case Jelly.TYPE_ID.S_White:
                return Jelly.TYPE_ID.WHITE;
            case Jelly.TYPE_ID.S_Brown:
                return Jelly.TYPE_ID.BROWN;
            case Jelly.TYPE_ID.S_Purple:
                return Jelly.TYPE_ID.PURPLE;
        }
        return Jelly.TYPE_ID.NULL;
    }
    /// <summary>
    /// 输入随机的 S球颜色 输出对应S球 
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Jelly.TYPE_ID getNewS_JellyType(Jelly.TYPE_ID type)
    {
        switch (type)
        {
            case Jelly.TYPE_ID.RED:
                return Jelly.TYPE_ID.S_Red;
            case Jelly.TYPE_ID.BLUE:
                return Jelly.TYPE_ID.S_Blue;
            case Jelly.TYPE_ID.GREEN:
                return Jelly.TYPE_ID.S_Green;
            case Jelly.TYPE_ID.YELLOW:
                return Jelly.TYPE_ID.S_Yellow;
            case Jelly.TYPE_ID.WHITE:
                return Jelly.TYPE_ID.S_White;
            case Jelly.TYPE_ID.BROWN:
                return Jelly.TYPE_ID.S_Brown;
            case Jelly.TYPE_ID.PURPLE:
                return Jelly.TYPE_ID.S_Purple;
        }
        return Jelly.TYPE_ID.NULL;
    }
    #endregion

    private bool isWin;
    private bool isb;
    public LayerMask m_gunTurnLayer;

    void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Returns early unless a shot is in flight; isWin is set only when the ray along the shot's
    /// horizontal velocity hits exactly one jelly and that jelly is Clearance_桃子.
    /// </summary>
    private void checkGameWin()
    {
        //射击已经结束
        if (m_getShootJelly == null || m_getShootJelly.m_state != Jelly.State.SHOOTMOVE)
        {
            return;
        }

        Vector3 v = new Vector3(m_getShootJelly.rigidbody.velocity.x, 0.0f, m_getShootJelly.rigidbody.velocity.z);

        Vector3 targetPos = m_getShootJelly.transform.position + v;

        Ray ray = new Ray(m_getShootJelly.transform.position, targetPos);

        RaycastHit[] achits = Physics.RaycastAll(ray, 100.0f);
        Debug.DrawRay(m_getShootJelly.transform.position, targetPos);

        // The raycast and debug ray still run while isWin is already set; only the hit scan is
        // skipped.
        if (isWin)
            return;
        ArrayList hitArray = new ArrayList();
        foreach (RaycastHit hit in achits)
        {
            
                //如果碰到小球  
                if (hit.transform.gameObject.CompareTag("jelly"))
                {
                    Jelly j = hit.transform.gameObject.GetComponent<Jelly>();
                    hitArray.Add(j);
                }
            
        }

        if (hitArray.Count == 1)
        {
            Jelly j = (Jelly)hitArray[0];
            if (j.m_type == Jelly.TYPE_ID.Clearance_桃子)
            {
                isWin = true;
            }
        }
        isb = false;

    }

    /// <summary>
    /// A touch released over m_gunTurnLayer asks the gun to swap shot and next, but only while the
    /// shot is loaded and is not one of the item types listed in isCanRecyclingItems.
    /// </summary>
    void ctrlGunTurn()
    {
        if (isSmartTV)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0))//触屏瞬移
        {
            Vector3 screenPos = Input.mousePosition;

            Ray ray = Camera.main.ScreenPointToRay(screenPos);

            RaycastHit hit;

            // Casts up to 100 units from the camera through the touch position.
            if (Physics.Raycast(ray, out hit, 100.0f, m_gunTurnLayer))
            {
                if (m_getShootJelly == null || m_getShootJelly.m_state != Jelly.State.BESHOOT)
                {
                    return;
                }

                if (isCanRecyclingItems())
                {
                    return;
                }

                Debug.Log("toTurn  换球");
                Gun.instance.toTurn();
            }
        }
    }

    //当前发射球可以被回收的道具
    private bool isCanRecyclingItems()
    {
        // Lightning_闪电豆, Iron, Flame_火焰果 and MagicGrapes_葡萄 return true; Wild_百搭 and colour
        // jellies return false.
        switch (m_getShootJelly.m_type)
        {
            case Jelly.TYPE_ID.Lightning_闪电豆:
            case Jelly.TYPE_ID.Iron:
                return true;

            case Jelly.TYPE_ID.Flame_火焰果:
                
                return true;

            case Jelly.TYPE_ID.MagicGrapes_葡萄:
                
                return true;

        }
        return false;
    }
    /// <summary>
    /// Each check below ends the frame early, so everything after it runs only when every earlier
    /// panel, event and animation is idle. Board data is updated before the shot logic, and aiming
    /// and firing come last.
    /// </summary>
    void Update()
    {

        // While the loading screen shows, even the smart TV key delay stops counting down.
        if (Loading.instance.isShow())
        {
            return;
        }

        if (stv_press_delay > 0)
        {
            stv_press_delay -= Time.deltaTime;
        }

        ScriptForPushSDK.Instance.Update();

        Gamingusetext.updatePosy();

        // These panels pause the board itself, since JellysData is updated only after them.
        if (Itemup.instance.isShow() || fuhuoInterface.instance.isShow() || GameShop.instance.isShow() || GameUi.instance.isLocked() || PushUi.instance.isShow())
        {
            return;
        }
        if (TeachingBook.instance.isShow())
        {
            return;
        }

        if (SpecialEvent.instance.isSpecialEvent())
        {
            return;
        }
        

        // Runs even while the win animation or a special event blocks player control.
        JellysData.instance.updateJellysData();

        //--------Iron 超时反破坏------------------
        checkIronDie();
        //----------------------------
        if (updateWinShootJelly())
        {
            // While reward jellies are being fired after a win, nothing below runs.
            return;
        }

        if (!SpecialEvent.instance.specialEvent_CanCtrl())
        {
            return;
        }


        

        if (isGameWin)
        {
            return;
        }


        

        // These checks come after the win animation, so that animation keeps running behind a
        // pause or result panel.
        if (GamePause.instance.isPause() || Loading.instance.isShow() || Taskinshop.instance.isShow() || loseInterface.instance.isShow() || WinInterface.instance.isShow() || skillPanel.instance.isShow())
        {
            return;
        }

        

        if (!MainCamera.instance.isBeginOver())
        {
            return;
        }

        if (!BackTimeClock.instance.isOver())
        {
            return;
        }

        // The extra magic grapes are fired before this check, so their volley keeps running while
        // all control below is blocked.
        addShootMagicGrapes();

        if (shootMlen > -1)
        {
            return;
        }

        // Item triggers are applied before UpdateShootJelly, so a replaced shot is rebuilt in the
        // same order every frame.
        checkShootJellyChange();
        UpdateShootJelly();

        if (GameUi.instance.isFastModeFX_Show())
        {
            return;
        }
        if (newTeaching.instance.isTeaching() || newTeaching.instance.isTeachingInprogress(newTeaching.TeachingAction.WINDIE))
        {
            return;
        }

        if (StarExplanation.instance.isShow())
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GamePause.instance.toShow();
        }
        // Gun turning and aiming are taken only while the current shot is loaded and not yet
        // fired.
        if (m_getShootJelly.m_state != Jelly.State.BESHOOT)
        {
            return;
        }

        ctrlGunTurn();
        //AI射出
        toAiShootJelly();
    }

    /// <summary>
    /// Counts the Iron shot's flight time down; when it runs out, TimeMode loads a new pair and
    /// leaves the Iron jelly in flight, while other modes destroy it, which lets UpdateShootJelly
    /// load a new pair on a later frame.
    /// </summary>
    private void checkIronDie()
    {
        if (m_getShootJelly == null)
        {
            return;
        }

        if (m_getShootJelly.m_type == Jelly.TYPE_ID.Iron
            && m_getShootJelly.m_state == Jelly.State.SHOOTMOVE)
        {
            ironlifetime -= Time.deltaTime;
            if (ironlifetime < 0)
            {
                if (RankData.instance.gamemode == RankData.GameMode.TimeMode)
                {
                    addShootJelly(Gun.instance.gunmuzzle_pos);
                    addNextJelly();
                }
                else
                {
                    Destroy(m_getShootJelly.gameObject);
                }
            }
        }

    }

    /// <summary>
    /// 获取射击虚线。。 
    /// </summary>
    public void getGunShootDirection()
    {
        // Touches above z = 3 on the ground hide the second guide line and leave the previous aim
        // unchanged.
        Vector3 screenPos = Input.mousePosition;

        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 100.0f, m_goundLayer))
        {
            if (hit.point.z > 3)
            {
                Gun.instance.setShowShootLine2(false);
                return;
            }
            else
            {
                Gun.instance.setShowShootLine2(true);
            }
            getGunShootDirection(hit.point);
        }

    }

    /// <summary>
    /// targetpos keeps the raw point, used by magic grapes and the circle effect, while
    /// getShootPosition and getSimulationShootPos become a point 5 units from the shot.
    /// </summary>
    public void getGunShootDirection(Vector3 pos)
    {
        getShootPosition = pos;

        targetpos = pos;

        float x = m_getShootJelly.transform.position.x;
        float z = m_getShootJelly.transform.position.z;

        float gx = getShootPosition.x;
        float gz = getShootPosition.z;

        // angle = atan(dx / |dz|), then the point is offset by 5 sin(angle) in x and -5 cos(angle)
        // in z. Example: shot at (0,0,0) and touch at (3,0,-3) give 45 degrees and about (3.54, y,
        // -3.54); with equal z the ratio is infinite and the point lies 5 units to the side.
        float dx = Mathf.Sin(Mathf.Atan((gx - x) / Mathf.Abs(gz - z))) * 5 + x;
        float dz = z - Mathf.Cos(Mathf.Atan((gx - x) / Mathf.Abs(gz - z))) * 5;

        getShootPosition = new Vector3(dx, getShootPosition.y, dz);


        // The same formula again, so the simulation point equals the shot point except that it
        // keeps the raw y.
        float ddx = Mathf.Sin(Mathf.Atan((gx - x) / Mathf.Abs(gz - z))) * 5 + x;
        float ddz = z - Mathf.Cos(Mathf.Atan((gx - x) / Mathf.Abs(gz - z))) * 5;

        getSimulationShootPos = new Vector3(ddx, getShootPosition.y, ddz);

        Gun.instance.setTrackballColor(m_getShootJelly.m_type);
    }

    /// <summary>
    /// Mirrors the checks in Update and adds the win-animation check, so OnGUI accepts keys only
    /// when Update would also accept input.
    /// </summary>
    private bool isCanClick()
    {
        if (Itemup.instance.isShow() || fuhuoInterface.instance.isShow() || GameShop.instance.isShow() || GameUi.instance.isLocked() || PushUi.instance.isShow())
        {
            return false;
        }
        if (TeachingBook.instance.isShow())
        {
            return false;
        }
        if (isWinShootJelly())
        {
            return false;
        }
        if (isGameWin)
        {
            return false;
        }
        if (GamePause.instance.isPause() || Loading.instance.isShow() || Taskinshop.instance.isShow() || loseInterface.instance.isShow() || WinInterface.instance.isShow())
        {
            return false;
        }

        if (!MainCamera.instance.isBeginOver())
        {
            return false;
        }

        if (!BackTimeClock.instance.isOver())
        {
            return false;
        }
        if (shootMlen > -1)
        {
            return false;
        }
        if (GameUi.instance.isFastModeFX_Show())
        {
            return false;
        }
        if (newTeaching.instance.isTeaching() || newTeaching.instance.isTeachingInprogress(newTeaching.TeachingAction.WINDIE))
        {
            return false;
        }

        if (StarExplanation.instance.isShow())
        {
            return false;
        }

		if (m_getShootJelly.m_state != Jelly.State.BESHOOT)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Smart TV confirm key: TimeMode and MasterMode always fire, while other modes use
    /// stv_choice_st to fire or press the selected item button.
    /// </summary>
    void OnGUI()
    {
        if (isSmartTV && isCanClick())
        {
            if (Input.anyKeyDown)
            {
                Event e = Event.current;
                // A confirm within 0.5 s of the last one is ignored.
                if (stv_press_delay > 0)
                {
                    return;
                }

                if (Gun.instance.isSpray())
                {
                    return;
                }
                // Matches against the KeyCode enum name through isSmartTV_Key.
                if (isSmartTV_Key("10", e) || isSmartTV_Key("Return", e))
                {

                    switch (RankData.instance.gamemode)
                    {
                        case global::RankData.GameMode.TimeMode:
                        case RankData.GameMode.MasterMode:
                            Gun.instance.setShowShootLine(false);
                            Gun.instance.toSetGunShoot();
                            break;
                        default:
                            switch (stv_choice_st)
                            {
                                case 0:
                                    Gun.instance.setShowShootLine(false);
                                    Gun.instance.toSetGunShoot();
                                    break;
                                case 1:
                                    GameUi.instance.isTriggerItem_light = true;
                                    break;
                                case 2:
                                    GameUi.instance.isTriggerItem_fire = true;
                                    break;
                                case 3:
                                    GameUi.instance.isTriggerItem_magic = true;
                                    break;
                                case 4:
                                    toStartTimeClock();
                                    break;
                                case 5:
                                    GameUi.instance.click_bookb(null);
                                    break;
                                case 6:
                                    GameUi.instance.itemupb_click(null);
                                    break;
                            }
                            // After any item action the selection returns to aiming.
                            toResSTV_Choice();
                            break;

                    }
                    // Starts the 0.5 s delay that Update counts down.
                    stv_press_delay = 0.5f;
                }
            }
        }
    }

    public void toResSTV_Choice()
    {
        if (!isSmartTV)
        {
            return;
        }

        stv_choice_st = 0;
        GameUi.instance.setShowSelectStvItem(false);
        GameUi.instance.setStv_teaching(0);
    }

    /// <summary>
    /// Compares the name of the event's KeyCode with the given text.
    /// </summary>
    public bool isSmartTV_Key(string key, Event e)
    {
        if (e.keyCode.ToString().CompareTo(key) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Smart TV aiming moves stv_shootPos and reuses getGunShootDirection(Vector3); touch aiming
    /// draws the guide while the button is held and fires on release.
    /// </summary>
    public void toAiShootJelly()
    {
        if (isSmartTV)
        {
            // In TimeMode the aim sweeps by itself at 10 units per second between x = -7.9 and
            // 7.9, reversing at each end; the arrow keys only pick the direction.
            if (RankData.instance.gamemode == RankData.GameMode.TimeMode)
            {
                if (Input.GetKeyUp(KeyCode.LeftArrow))
                {
                    stv_choice_st = 0;
                }
                else if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    stv_choice_st = 1;
                }
                switch (stv_choice_st)
                {
                    case 0:
                        stv_shootPos += new Vector3((10) * Time.deltaTime, 0f, 0f);
                        getGunShootDirection(stv_shootPos);
                        if (stv_shootPos.x >= 7.9f)
                        {
                            stv_choice_st = 1;
                        }
                        break;
                    case 1:
                        stv_shootPos -= new Vector3((10) * Time.deltaTime, 0f, 0f);
                        getGunShootDirection(stv_shootPos);
                        if (stv_shootPos.x <= -7.9f)
                        {
                            stv_choice_st = 0;
                        }
                        break;
                }
                return;
            }
            // While an item button is selected, Left and Right move between 1 and maxst and Up
            // returns to aiming; the aim does not move.
            if (stv_choice_st != 0)//移动道具按钮状态
            {
                if (Input.GetKeyUp(KeyCode.LeftArrow))
                {
                    if (stv_choice_st > 1)
                    {
                        stv_choice_st--;
                        GameUi.instance.toSelectStvItem(stv_choice_st);
                    }
                }
                else if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    // Four item buttons are always available; the book button raises the limit to
                    // 5 and the item-upgrade button to 6, which wins when both are shown.
                    int maxst = 4;
                    if (GameUi.instance.isBookbShow())
                    {
                        maxst = 5;
                    }
                    if (GameUi.instance.isItemupbShow())
                    {
                        maxst = 6;
                    }
                    if (stv_choice_st < maxst)
                    {
                        stv_choice_st++;
                        GameUi.instance.toSelectStvItem(stv_choice_st);
                    }
                }
                else if (Input.GetKeyUp(KeyCode.UpArrow))
                {
                    stv_choice_st = 0;
                    GameUi.instance.setShowSelectStvItem(false);
                    GameUi.instance.setStv_teaching(0);
                }
                return;
            }

            // Each new press restarts the aim at speed 1.
            if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                stvGunMoveSp = 1f;
            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // The speed rises by 400 / 20 = 20 per second toward 20, so the top speed is
                // reached after about 0.95 s of holding; LeftArrow moves x up to 7.9 and
                // RightArrow down to -7.9.
                stvGunMoveSp = Mathf.MoveTowards(stvGunMoveSp, 20f, ((400f) / 20f) * Time.deltaTime);

                if (stv_shootPos.x < 7.9f)
                {
                    stv_shootPos += new Vector3(stvGunMoveSp * Time.deltaTime, 0f, 0f);
                }

                getGunShootDirection(stv_shootPos);
            }

            else if (Input.GetKey(KeyCode.RightArrow))
            {
                stvGunMoveSp = Mathf.MoveTowards(stvGunMoveSp, 20f, ((400f) / 20f) * Time.deltaTime);


                if (stv_shootPos.x > -7.9f)
                {
                    stv_shootPos -= new Vector3(stvGunMoveSp * Time.deltaTime, 0f, 0f);
                }

                getGunShootDirection(stv_shootPos);
            }
            // With an item shot loaded, Up and Down no longer open item buttons or swap the shot;
            // only magic grapes use them, to move the aim in z between -4.4 and 2.5.
            if (m_getShootJelly != null)
            {
                if (isItemShootJelly(m_getShootJelly))
                {
                    if (m_getShootJelly.m_type == Jelly.TYPE_ID.MagicGrapes_葡萄)
                    {
                        if (Input.GetKey(KeyCode.UpArrow))
                        {
                            if (stv_shootPos.z > -4.4f)
                            {
                                stv_shootPos -= new Vector3(0f, 0f, (5f) * Time.deltaTime);
                            }
                            getGunShootDirection(stv_shootPos);
                        }
                        else if (Input.GetKey(KeyCode.DownArrow))
                        {
                            if (stv_shootPos.z < 2.5f)
                            {
                                stv_shootPos += new Vector3(0f, 0f, (5f) * Time.deltaTime);
                            }
                            getGunShootDirection(stv_shootPos);
                        }
                    }
                }
                else if (Input.GetKeyUp(KeyCode.UpArrow)) //点击UP键 看到道具按钮
                {
                    if (Gun.instance.isSpray())
                    {
                        return;
                    }

                    stv_choice_st = 1;
                    GameUi.instance.setShowSelectStvItem(true);
                    GameUi.instance.toSelectStvItem(stv_choice_st);
                    GameUi.instance.setStv_teaching(1);
                }
                else if (Input.GetKeyUp(KeyCode.DownArrow)) //点击DOWN键 换球
                {
                    if (Gun.instance.isSpray())
                    {
                        return;
                    }

                    Gun.instance.toTurn();
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))//这段为辅助线绘制
            {
                getGunShootDirection();
            }
            else if (Input.GetMouseButtonUp(0))//触屏瞬移
            {
                Vector3 screenPos = Input.mousePosition;

                Ray ray = Camera.main.ScreenPointToRay(screenPos);
                RaycastHit hit;

                // Any release over the ground hides the guide line, but the shot fires only when
                // the point is at or below z = 3.
                if (Physics.Raycast(ray, out hit, 100.0f, m_goundLayer))
                {
                    Gun.instance.setShowShootLine(false);
                    //如果点击位置在z大于  3 传入false ，说明点击区域 在上方
                    if (hit.point.z > 3)
                    {
                        if (MagicTrackball.isShow)
                        {
                            Gun.instance.setShowShootLine2(false);
                        }

                        return;
                    }
                    else
                    {
                        if (MagicTrackball.isShow)
                        {
                            Gun.instance.setShowShootLine2(true);
                        }
                    }

                    Gun.instance.toSetGunShoot();
                }
            }
        }
    }

    /// <summary>
    /// Requires m_getShootJelly to be non-null; UpdateShootJelly checks that before calling it.
    /// </summary>
    public bool isCanUpdateSameJelly()
    {
        // A shot counts as landed once its hit is dealt with (stopped, and nothing it struck still
        // morphing); UpdateShootJelly then locks it into the board.
        if (m_getShootJelly.m_state == Jelly.State.STOP && !m_getShootJelly.isStruck())
        {
            return true;
        }
        return false;
    }

    //使用 
    public void toUseItemLb(bool isFlee)
    {
        // isFlee skips the charge of itemusegold[0]; gold is saved in both cases. The shot is
        // changed to Iron through the queue like the button path in checkShootJellyChange.
        if (!isFlee)
        {
            gold -= itemusegold[0];
        }
        PlayerPrefs.SetInt("gold", gold);
        Vector3 l_s_pos = Gun.instance.gunmuzzle_pos;
        l_s_pos.y += 0.5f;
        Instantiate(trans_lightFX, l_s_pos, Quaternion.identity);

        changeShootJelly(Jelly.TYPE_ID.Iron);
        m_audio.PlayOneShot(a_changeshootj);
        GameUi.instance.toDestoryItemPrompt(RankData.ItemPromptType.n_destroy);//提示
        //添加任务条件
        Task.updateTaskRate(1, 0);
        Task.updateTaskRate(1, 1);
        //添加活动条件
        Huodong.updateReceiveHuoDong(3, 1);
    }

    /// <summary>
    /// Same flow as toUseItemLb with itemusegold[1] and Flame_火焰果.
    /// </summary>
    public void toUseItemFlame(bool isFlee)
    {
        if (!isFlee)
        {
            gold -= itemusegold[1];
        }
        PlayerPrefs.SetInt("gold", gold);
        Vector3 f_s_pos = Gun.instance.gunmuzzle_pos;
        f_s_pos.y += 0.5f;
        Instantiate(trans_fireFX, f_s_pos, Quaternion.identity);

        changeShootJelly(Jelly.TYPE_ID.Flame_火焰果);
        m_audio.PlayOneShot(a_changeshootj);
        GameUi.instance.toDestoryItemPrompt(RankData.ItemPromptType.n_fire);//提示
        //添加任务条件
        Task.updateTaskRate(1, 0);
        Task.updateTaskRate(1, 1);
    }

    /// <summary>
    /// Same flow with itemusegold[2] and MagicGrapes_葡萄.
    /// </summary>
    public void toUseItemMagic(bool isFlee)
    {
        if (!isFlee)
        {
            gold -= itemusegold[2];
        }
        PlayerPrefs.SetInt("gold", gold);
        Vector3 m_s_pos = Gun.instance.gunmuzzle_pos;
        m_s_pos.y += 0.5f;
        Instantiate(trans_magicFX, m_s_pos, Quaternion.identity);

        changeShootJelly(Jelly.TYPE_ID.MagicGrapes_葡萄);
        m_audio.PlayOneShot(a_changeshootj);
        GameUi.instance.toDestoryItemPrompt(RankData.ItemPromptType.n_grape);//提示
        //添加任务条件
        Task.updateTaskRate(1, 0);
        Task.updateTaskRate(1, 1);
        
    }


    /// <summary>
    /// True from the time an item is queued until addNextJelly next runs; it makes addShootJelly
    /// take the shot type from the end of changeShootJellyList.
    /// </summary>
    private bool isFirstChangeShootj;
    /// <summary>
    /// Queue of types waiting to jump ahead of the script: the last entry is the next shot and the
    /// entry before it the next waiting jelly; updateShootJnum removes the last entry after each
    /// shot.
    /// </summary>
    private ArrayList changeShootJellyList;
    /// <summary>
    /// Score before the landing is processed, used to measure what one shot earned.
    /// </summary>
    private int lastScore;
    /// <summary>
    /// Counts changes made by isSecretlyChangeJelly, which stops once it reaches 3.
    /// </summary>
    private int maxS_change;

    /// <summary>
    /// 更新射击球状态
    /// </summary>
    void UpdateShootJelly()
    {
        // A landed shot becomes part of the board, is scored and is replaced. A DANFEI shot is
        // replaced without scoring. A loaded shot is kept at the muzzle. With no shot, a new pair
        // is created; this includes the frame after a Destroy, when Unity makes the reference
        // compare equal to null.
        if (m_getShootJelly != null)
        {
            //射击球不符合使用道具条件则进行碰撞检测触发 射击效果
            if (isCanUpdateSameJelly())
            {

                // Locks the landed jelly in place as a board member: kinematic, tagged "jelly" and
                // given the 0.34 board radius in place of the 0.23 flight radius.
                m_getShootJelly.clearStruck();
                m_getShootJelly.rigidbody.isKinematic = true;
                m_getShootJelly.tag = "jelly";
                m_getShootJelly.setColliderR(0.34f);


                JellysData.instance.addListJelly(m_getShootJelly);
                lastScore = score;

                JellysData.instance.upDateSameJelly(m_getShootJelly, true);

                JellysData.instance.checkRoundShootJ(m_getShootJelly);
                JellysData.instance.updateEliminateCombo();
                //检查连锁 加分
                JellysData.instance.checkIsSlide();
                //设置消除带子的道具 消除的数量中不应该算进去
                if (!isItemShootJelly(m_getShootJelly))
                {
                    // Item shots are left out of this count.
                    JellysData.instance.checkClockItemPromptMark();
                }
                

                // Points earned by this landing alone; 8000 or more also passes the 5000 test, so
                // both achievements count.
                int stepScore = score - lastScore;

                if (stepScore >= 5000)
                {
                    Achievement.updateAchRate((int)AchievementsType.one_stepNum_guonlv, 1);
                }
                if (stepScore >= 8000) {
                    Achievement.updateAchRate((int)AchievementsType.oneStepMoreThan_8wscore, 1);
                }

                // The board has changed, so the colours a new shot may use are recomputed before
                // it is created.
                checkCorrectJellys();
                addShootJelly(Gun.instance.gunmuzzle_pos);
                addNextJelly();

                DestroyShootFX();
                isWin = false;
                JellysData.instance.snailToMove();
                

            }
            else if (m_getShootJelly.m_state == Jelly.State.DANFEI)//与射击一样只做判断
            {

                // Creates the next pair at once; the DANFEI jelly itself is not added to the board
                // here.
                addShootJelly(Gun.instance.gunmuzzle_pos);
                addNextJelly();

            }
            else if (m_getShootJelly.m_state == Jelly.State.BESHOOT)
            {
                //transform我们要赋值到枪遮罩的位置 并且父相对坐标应该为0
                if (Gun.instance.isTurn())
                {
                    // While the gun is turning the jelly positions are left to the turn.
                    return;
                }

                m_getShootJelly.transform.position = Gun.instance.gunmuzzle_pos;
                m_getShootJelly.transform.eulerAngles = Gun.instance.transform.eulerAngles;
                if (m_SimulationJelly != null)
                {
                    m_SimulationJelly.transform.position = Gun.instance.simulationStayPos;
                }
            }
            if (m_nextsj != null)
            {
                // Runs every frame for all three states, so a swap done by changeJellyColor is
                // shown at the right places on the next frame.
                m_nextsj.transform.position = nextJellyPos;
            }
        }
        else
        {
            addShootJelly(Gun.instance.gunmuzzle_pos);
            addNextJelly();
        }
    }

    private bool isSecretlyChangeJelly(Jelly.TYPE_ID lastType)
    {
        // A roll below 5 of 0 to 99 (5 %) triggers, up to three times per level. The item is
        // picked in proportion to the counts: flame 2, lb 1 and magic 1 give total 4, where rolls
        // 0 and 1 pick flame, 2 picks lb and 3 picks magic.
        int b = Random.Range(0, 100);
        if (b < 5 && maxS_change < 3)//如果射击球不可以进行碰撞检测气泡则进行道具检测
        {
            int totalAmount = (itemnum_flame + itemnum_lb + itemnum_magic);
            if (totalAmount > 0)
            {
                b = Random.Range(0, totalAmount);
                if (b < itemnum_flame)
                {
                    if (itemnum_flame > 0)
                    {
                        itemnum_flame--;
                        changeNextJelly(Jelly.TYPE_ID.Flame_火焰果);
                        // changeNextJelly has just loaded the item as both shot and next; this
                        // puts lastType back as the shot and drops one queued copy, leaving the
                        // item waiting as the next jelly.
                        changeShootJelly(JellysData.instance.FindJelly(lastType));
                        updateChangeShootList();
                        return true;
                    }
                }
                else if (b >= itemnum_flame && b < (itemnum_flame + itemnum_lb))
                {
                    if (itemnum_lb > 0)
                    {
                        itemnum_lb--;
                        changeNextJelly(Jelly.TYPE_ID.Iron);
                        changeShootJelly(JellysData.instance.FindJelly(lastType));
                        updateChangeShootList();
                        return true;
                    }
                }
                else if (b >= (itemnum_flame + itemnum_lb) && b < totalAmount)
                {
                    if (itemnum_magic > 0)
                    {
                        itemnum_magic--;
                        changeNextJelly(Jelly.TYPE_ID.MagicGrapes_葡萄);
                        changeShootJelly(JellysData.instance.FindJelly(lastType));
                        updateChangeShootList();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private void setShootGoldNum(Jelly shootJ)
    {
    }


    /// <summary>
    /// Marks the queue as active so the next addShootJelly reads its end.
    /// </summary>
    private void toAddNewJellytoShootList(Jelly.TYPE_ID type)
    {
        isFirstChangeShootj = true;
        changeShootJellyList.Add(type);
    }
    /// <summary>
    /// 彩蛋--换射击球
    /// </summary>
    private void changeShootJelly(Jelly.TYPE_ID type)
    {
        // Both jellies are destroyed and rebuilt on the next frame. With shootIndex lowered,
        // addNextJelly loads the displaced scripted shot as the next jelly, and the +1 passed to
        // updateSteps offsets the -1 toShootJelly passes when the item is fired.
        toAddNewJellytoShootList(type);
        Destroy(m_getShootJelly.gameObject);
        Destroy(m_nextsj.gameObject);
        shootIndex--;
        JellysData.instance.updateSteps(1);
    }
    private void changeNextJelly(Jelly.TYPE_ID type)
    {
        // Queues the type twice and rebuilds at once, so both shot and next come from the queue;
        // shootIndex and steps are adjusted as in changeShootJelly.
        toAddNewJellytoShootList(type);
        toAddNewJellytoShootList(type);
        Destroy(m_getShootJelly.gameObject);
        Destroy(m_nextsj.gameObject);
        addShootJelly(Gun.instance.gunmuzzle_pos);
        addNextJelly();
        shootIndex--;
        maxS_change++;
        JellysData.instance.updateSteps(1);
    }



    /// <summary>
    /// 换射击道具 
    /// </summary>
    /// <param name="changePre"></param>
    private void changeShootJelly(Transform changePre)
    {
        // Swaps only the loaded shot for an instance of the given prefab at the muzzle; the queue,
        // shootIndex and steps are not touched.
        Destroy(m_getShootJelly.gameObject);
        Transform jellyInstance = (Transform)Instantiate(changePre, Gun.instance.gunmuzzle_pos, Quaternion.identity);
        m_getShootJelly = jellyInstance.GetComponent<Jelly>();
        m_getShootJelly.m_state = Jelly.State.BESHOOT;
        m_getShootJelly.rigidbody.isKinematic = true;
    }

    /// <summary>
    /// 换射击道具 
    /// </summary>
    /// <param name="changePre"></param>
    private void changeShootJelly(Transform changePre, Jelly j, Vector3 pos)
    {
        // Destroys the passed jelly and creates its replacement at pos, set up as a loaded
        // kinematic shot; only the local parameter refers to the new instance.
        Destroy(j.gameObject);
        Transform jellyInstance = (Transform)Instantiate(changePre, pos, Quaternion.identity);
        j = jellyInstance.GetComponent<Jelly>();
        j.m_state = Jelly.State.BESHOOT;
        j.rigidbody.isKinematic = true;

    }

    /// <summary>
    /// 检查射击球要不要更改
    /// </summary>
    private void checkShootJellyChange()
    {

        //火
        if (GameUi.instance.isTriggerItem_fire)
        {
            // Each flag is cleared before its checks, so one button press is handled at most once
            // even when it is refused; any return here also skips the checks below until the next
            // frame.
            GameUi.instance.isTriggerItem_fire = false;

            if (m_getShootJelly.m_state != Jelly.State.BESHOOT)
            {
                return;
            }
            // Pressing the button for the item already loaded costs nothing.
            if (m_getShootJelly.m_type == Jelly.TYPE_ID.Flame_火焰果)
            {
                isCanRecyclingItems();
                return;
            }
            // A stored item is used before any gold; without enough gold, a push offer is shown
            // when getLiBaoShowType(1) reports one, otherwise the purchase prompt, and nothing
            // changes.
            if (itemnum_flame > 0)
            {
                itemnum_flame--;
                PlayerPrefs.SetInt("itemnum_flame", itemnum_flame);
                skillPanel.instance.showTip();
            }
            else
            {
                if (gold < itemusegold[1])
                {
                    if (tuisongManager.instance.getLiBaoShowType(1) > 0)
                    {
                        tuisongManager.instance.showTuiSong(1);
                    }
                    else
                    {
                        MyNGUI.Instance.gmts = 10;
                        MyNGUI.Instance.shouGoumaitishi();
                    }
                    return;
                }
                gold -= itemusegold[1];
                PlayerPrefs.SetInt("gold", gold);
                skillPanel.instance.showTip();
            }
            Vector3 f_s_pos = Gun.instance.gunmuzzle_pos;
            f_s_pos.y += 0.5f;
            Instantiate(trans_fireFX, f_s_pos, Quaternion.identity);

            changeShootJelly(Jelly.TYPE_ID.Flame_火焰果);
            m_audio.PlayOneShot(a_changeshootj);
            GameUi.instance.toDestoryItemPrompt(RankData.ItemPromptType.n_fire);//提示
            //添加任务条件
            Task.updateTaskRate(1, 0);
            Task.updateTaskRate(1, 1);
        }
        //闪电
        if (GameUi.instance.isTriggerItem_light)
        {
            // Same flow as the fire button, with itemnum_lb, itemusegold[0] and Iron, plus the
            // activity update below.
            GameUi.instance.isTriggerItem_light = false;
            if (m_getShootJelly.m_state != Jelly.State.BESHOOT)
            {
                return;
            }
            if (m_getShootJelly.m_type == Jelly.TYPE_ID.Iron)
            {
                isCanRecyclingItems();
                return;
            }
            if (itemnum_lb > 0)
            {
                itemnum_lb--;
                PlayerPrefs.SetInt("itemnum_lb", itemnum_lb);
                skillPanel.instance.showTip();
            }
            else
            {
                if (gold < itemusegold[0])
                {
                    if (tuisongManager.instance.getLiBaoShowType(1) > 0)
                    {
                        tuisongManager.instance.showTuiSong(1);
                    }
                    else
                    {
                        MyNGUI.Instance.gmts = 10;
                        MyNGUI.Instance.shouGoumaitishi();
                    }
                    return;
                }
                gold -= itemusegold[0];
                PlayerPrefs.SetInt("gold", gold);
                skillPanel.instance.showTip();
            }
            Vector3 l_s_pos = Gun.instance.gunmuzzle_pos;
            l_s_pos.y += 0.5f;
            Instantiate(trans_lightFX, l_s_pos, Quaternion.identity);

            changeShootJelly(Jelly.TYPE_ID.Iron);
            m_audio.PlayOneShot(a_changeshootj);
            GameUi.instance.toDestoryItemPrompt(RankData.ItemPromptType.n_destroy);//提示
            //添加任务条件
            Task.updateTaskRate(1, 0);
            Task.updateTaskRate(1, 1);
            //添加活动条件
            Huodong.updateReceiveHuoDong(3, 1);
        }
        //魔法
        if (GameUi.instance.isTriggerItem_magic)
        {
            // Same flow with itemnum_magic, itemusegold[2] and MagicGrapes_葡萄.
            GameUi.instance.isTriggerItem_magic = false;
            if (m_getShootJelly.m_state != Jelly.State.BESHOOT)
            {
                return;
            }
            if (m_getShootJelly.m_type == Jelly.TYPE_ID.MagicGrapes_葡萄)
            {
                isCanRecyclingItems();
                return;
            }
            if (itemnum_magic > 0)
            {
                itemnum_magic--;
                PlayerPrefs.SetInt("itemnum_magic", itemnum_magic);
                skillPanel.instance.showTip();
            }
            else
            {
                if (gold < itemusegold[2])
                {
                    if (tuisongManager.instance.getLiBaoShowType(1) > 0)
                    {
                        tuisongManager.instance.showTuiSong(1);
                    }
                    else
                    {
                        MyNGUI.Instance.gmts = 10;
                        MyNGUI.Instance.shouGoumaitishi();
                    }
                    return;
                }
                gold -= itemusegold[2];
                PlayerPrefs.SetInt("gold", gold);
                skillPanel.instance.showTip();
            }
            Vector3 m_s_pos = Gun.instance.gunmuzzle_pos;
            m_s_pos.y += 0.5f;
            Instantiate(trans_magicFX, m_s_pos, Quaternion.identity);

            changeShootJelly(Jelly.TYPE_ID.MagicGrapes_葡萄);
            m_audio.PlayOneShot(a_changeshootj);
            GameUi.instance.toDestoryItemPrompt(RankData.ItemPromptType.n_grape);//提示
            //添加任务条件
            Task.updateTaskRate(1, 0);
            Task.updateTaskRate(1, 1);
        }
        //时间倒流
        if (GameUi.instance.isTriggerItem_time)
        {
            // The flag is only cleared here; toStartTimeClock performs the rewind.
            GameUi.instance.isTriggerItem_time = false;
        }
        //百搭或能量球
        if (isPowerMax())
        {
            // Full energy is spent only while a shot is loaded; otherwise it stays full and is
            // tried again next frame.
            if (m_getShootJelly.m_state != Jelly.State.BESHOOT)
            {
                return;
            }
            Vector3 a_pos = Gun.instance.gunmuzzle_pos;
            a_pos.y = a_pos.y + 0.5f;

            Instantiate(trans_wildFX, a_pos, Quaternion.identity);

            resPowerNum();

            m_audio.PlayOneShot(a_changeshootj);

            GameUi.instance.toAimaxPowerClick();

            // TimeMode swaps the loaded shot for Iron and sets spShootNum so that the shot
            // promoted after it is also turned into Iron.
            if (RankData.instance.gamemode == global::RankData.GameMode.TimeMode)
            {
                spShootNum = 1;
                changeShootJelly(JellysData.instance.FindJelly(Jelly.TYPE_ID.Iron));
                Gun.instance.toShowLbShootFX();
            }
            else
            {
                // Outside TimeMode the shot changes only when rankStarLv > 0 and the selected star
                // function is 0, 1 or 2; otherwise the energy is spent with only the effect, sound
                // and UI call.
                if (rankStarLv > 0)
                {
                    switch (StarsFunction.starsFunctionSelectIndex)
                    {
                        case 0:
                            changeShootJelly(JellysData.instance.FindJelly(Jelly.TYPE_ID.Wild_百搭));
                            break;
                        case 1:
                            changeShootJelly(JellysData.instance.FindJelly(Jelly.TYPE_ID.Lightning_闪电豆));
                            break;
                        case 2:
                            changeShootJelly(JellysData.instance.FindJelly(Jelly.TYPE_ID.Flame_火焰果));
                            JellysData.instance.specialFlameBoomInfo = "rankstaritem2";
                            break;
                    }
                }
            }
        }

        // Keeps one circle effect while magic grapes are loaded and removes it for any other shot;
        // c compares equal to null again once the destroy has taken effect.
        if (m_getShootJelly.m_type != global::Jelly.TYPE_ID.MagicGrapes_葡萄)
        {
            if (c != null)
            {
                Destroy(c.gameObject);
            }
        }
        else
        {
            if (c == null)
            {
                Transform t = (Transform)Instantiate(FX_Circle, targetpos, Quaternion.identity);
                c = t.GetComponent<Circle>();
            }
        }
    }

    /// <summary>
    /// True only until the first addNextJelly, so the very first shot of a level comes from the
    /// script or palette rather than from m_nextsj.
    /// </summary>
    private bool isFirst = true;

    //------------------------------------射击球坐标计算-----------
    //-----------------------------通过坐标撞击物体----------------
    //-----------------------------射击点的设置--------------------
    //-----------------------------计算不同尺寸球的起始坐标-------------
    /// <summary>
    /// 计算发射球的坐标  重写 射击球方法
    /// </summary>
    public void addShootJelly(Vector3 position)
    {
        // The first shot of the level is read from the script. Later shots come from the queue
        // when an item is pending, otherwise m_nextsj is promoted to shot.
        Transform jellyPrefab = null;
        Jelly.TYPE_ID t;
        if (isFirst)
        {
            // A level without a shot script uses a random palette colour, passed through
            // getNewType.
            Jelly.TYPE_ID[] rakShootTypes = RankData.instance.m_关卡数[RankData.rank].m_射击球;

            // When the level has no shot script, the shot is a random colour of the palette.
            if (rakShootTypes == null)
            {
                rakShootTypes = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
                t = rakShootTypes[Random.Range(0, rakShootTypes.Length)];
                t = getNewType(t);
                jellyPrefab = JellysData.instance.FindJelly(t);
            }
            else
            {
                // Script entries marked Random draw a palette colour, and any free wild jellies
                // take priority over the scripted type.
                t = rakShootTypes[0];
                if (t == Jelly.TYPE_ID.Random)
                {
                    Jelly.TYPE_ID[] rankJelly = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
                    t = rankJelly[Random.Range(0, rankJelly.Length)];
                }
                t = getNewType(t);

                if (JellysData.instance.FreeWildJellyNum > 0)
                {
                    JellysData.instance.FreeWildJellyNum--;
                    t = Jelly.TYPE_ID.Wild_百搭;

                }

                jellyPrefab = JellysData.instance.FindJelly(t);
            }

            Transform jellyInstance = (Transform)Instantiate(jellyPrefab, position, Quaternion.identity);

            m_getShootJelly = jellyInstance.GetComponent<Jelly>();
            
        }
        else
        {
            if (isFirstChangeShootj && changeShootJellyList.Count > 0)
            {

                // The shot is the last queued type; the queue entry stays until updateShootJnum
                // removes it after firing.
                t = (Jelly.TYPE_ID)changeShootJellyList[changeShootJellyList.Count - 1];
                jellyPrefab = JellysData.instance.FindJelly(t);

                Transform jellyInstance = (Transform)Instantiate(jellyPrefab, position, Quaternion.identity);
                m_getShootJelly = jellyInstance.GetComponent<Jelly>();
            }
            else
            {
                m_getShootJelly = m_nextsj;

                    // Applies a pending TimeMode Iron shot to the promoted jelly.
                    if (spShootNum > 0)
                    {
                        changeShootJelly(JellysData.instance.FindJelly(Jelly.TYPE_ID.Iron));
                        spShootNum--;
                    }

                // Colour shots whose colour is no longer on the board are redrawn. Code -1 (not in
                // correctJellyList) redraws from correctJellyList; code 2 (list empty) redraws
                // from the jellies getLaveJellyInList returns, when there are any. Master levels
                // return 3 and are never redrawn.
                if (!isItemShootJelly(m_getShootJelly))
                {
                    int check = checkSomeJellyInC_list(m_getShootJelly.m_type);
                    if (check == -1)
                    {
                        //检查场内有没有那么多球 限制过高时 改为正确列表 
                        if (JellysData.instance.getLaveJellyInList(m_getShootJelly.m_type) == 0)
                        {

                            //场上不存在就继续随机
                            Destroy(m_getShootJelly.gameObject);
                            jellyPrefab = JellysData.instance.FindJelly((Jelly.TYPE_ID)correctJellyList[Random.Range(0, correctJellyList.Count)]);
                            Transform jellyInstance = (Transform)Instantiate(jellyPrefab, position, Quaternion.identity);
                            m_getShootJelly = jellyInstance.GetComponent<Jelly>();
                        }
                    }
                    else if (check == 2)
                    {
                        //正确列表为空时 从场上剩余的球中随机
                        ArrayList SJList = JellysData.instance.getLaveJellyInList();
                        if (SJList.Count > 0 && JellysData.instance.getLaveJellyInList(m_getShootJelly.m_type) == 0)
                        {
                            Destroy(m_getShootJelly.gameObject);
                            jellyPrefab = JellysData.instance.FindJelly((Jelly.TYPE_ID)SJList[Random.Range(0, SJList.Count)]);
                            Transform jellyInstance = (Transform)Instantiate(jellyPrefab, position, Quaternion.identity);
                            m_getShootJelly = jellyInstance.GetComponent<Jelly>();

                        }
                    }
                }
            }
            // A promoted jelly is still at nextJellyPos, so it is moved to the muzzle.
            m_getShootJelly.transform.position = Gun.instance.gunmuzzle_pos;
        }
        // The helper is rebuilt for every new shot, so it always matches the current one.
        addSimulationJelly();
        m_getShootJelly.m_state = Jelly.State.BESHOOT;
        m_getShootJelly.setJellyShadowShow(false);
        m_getShootJelly.rigidbody.isKinematic = true;
        Gun.instance.setTrackballColor(m_getShootJelly.m_type);
    }

    /// <summary>
    /// Destroys any previous helper so only one exists, then spawns a kinematic Simulation jelly at
    /// Gun.simulationStayPos.
    /// </summary>
    public void addSimulationJelly()
    {
        if (m_SimulationJelly != null)
        {
            Destroy(m_SimulationJelly.gameObject);
            m_SimulationJelly = null;
        }
        Transform jellyInstance = (Transform)Instantiate(JellysData.instance.FindJelly(Jelly.TYPE_ID.Simulation), Gun.instance.simulationStayPos, Quaternion.identity);
        m_SimulationJelly = jellyInstance.GetComponent<Jelly>();
        m_SimulationJelly.m_state = Jelly.State.BESHOOT;
        m_SimulationJelly.rigidbody.isKinematic = true;
    }

    /// <summary>
    /// Snapshot fields written by saveLastShootJelly before each shot and read back by
    /// backShootJelly.
    /// </summary>
    private int last_shootIndex;
    private Jelly.TYPE_ID last_shootJellyType;
    private Jelly.TYPE_ID last_NextJellyType;
    private Jelly.TYPE_ID last_ThirdJellyType;
    private int lastCombo;
    private int lastscore;
    private int lastAccumulativeScore;
    private ArrayList lastChangeShootJlist;

    /// <summary>
    /// Copies the queue entry by entry, so later changes to changeShootJellyList do not alter the
    /// snapshot.
    /// </summary>
    private void saveLastShootJelly()
    {
        lastCombo = combo;
        lastscore = score;
        lastAccumulativeScore = accumulativeScore;
        last_shootIndex = shootIndex;
        last_shootJellyType = m_getShootJelly.m_type;
        last_NextJellyType = m_nextsj.m_type;

        lastChangeShootJlist = new ArrayList();

        foreach (Jelly.TYPE_ID t in changeShootJellyList)
        {
            lastChangeShootJlist.Add(t);
        }
    }

    /// <summary>
    /// Restores the queue, counters and scores, then rebuilds shot and next from the saved types at
    /// their usual places.
    /// </summary>
    private void backShootJelly()
    {
        changeShootJellyList = new ArrayList();

        foreach (Jelly.TYPE_ID t in lastChangeShootJlist)
        {
            changeShootJellyList.Add(t);
        }

        shootIndex = last_shootIndex;
        combo = lastCombo;
        score = lastscore;
        accumulativeScore = lastAccumulativeScore;

        // The jellies are rebuilt from their saved types, not from saved objects; item state such
        // as Iron life is not carried over.
        Destroy(m_getShootJelly.gameObject);
        Destroy(m_nextsj.gameObject);

        Transform jellyInstance = (Transform)Instantiate(JellysData.instance.FindJelly(last_shootJellyType), Gun.instance.gunmuzzle_pos, Quaternion.identity);
        m_getShootJelly = jellyInstance.GetComponent<Jelly>();
        m_getShootJelly.m_state = Jelly.State.BESHOOT;
        m_getShootJelly.rigidbody.isKinematic = true;

        jellyInstance = (Transform)Instantiate(JellysData.instance.FindJelly(last_NextJellyType), nextJellyPos, Quaternion.identity);
        m_nextsj = jellyInstance.GetComponent<Jelly>();
        m_nextsj.m_state = Jelly.State.BESHOOT;
        m_nextsj.rigidbody.isKinematic = true;
    }
    [HideInInspector]
    public bool isHaveBackTime=false ;
    public bool isCanBackTime()
    {
        return isHaveBackTime;
    }
    /// <summary>
    /// Called by toShootJelly before the shot and before the step is spent, so an undo returns to
    /// the state just before firing.
    /// </summary>
    public void saveLastStep()
    {
        isHaveBackTime = true;

        JellysData.instance.saveLastJellyList();

        saveLastShootJelly();

    }

    /// <summary>
    /// The undo lesson is shown only when its teaching step is in progress.
    /// </summary>
    public void backLastStep()
    {

        

        if (newTeaching.instance.isTeachingInprogress(newTeaching.TeachingAction.BACKDIE))
        {
            newTeaching.instance.showTeaching(newTeaching.TeachingAction.BACK);
        }

        JellysData.instance.backJellyList();
        backShootJelly();
    }

    AudioSource m_audio;
    //进行回溯 长按时出现详细说明
    public void toStartTimeClock()
    {
        // Only one undo per shot: saveLastStep enables it and this method clears it.
        if (!isHaveBackTime)
        {
            return;
        }
        // A stored clock is used before gold; with neither, the call does nothing and the undo
        // stays available.
        if (timeclocknum > 0)
        {
            timeclocknum--;
            PlayerPrefs.SetInt("timeclocknum", timeclocknum);
        }
        else
        {
            if (gold < itemusegold[3])
            {
                return;
            }
            gold -= itemusegold[3];
            PlayerPrefs.SetInt("gold", gold);
        }
        isHaveBackTime = false;
        Instantiate(FX_BackInTime);
        BackTimeClock.instance.startClock();
        Achievement2.addcondition((int)Achievement2Type.itemuse, 1, false);
        PlayerPrefs.SetInt("frequency_itemtime", frequency_itemtime);
        Achievement.updateAchRate((int)AchievementsType.itemTimeClock, frequency_itemtime);
        Achievement.updateAchRate((int)AchievementsType.guaji, frequency_itemtime);
        m_audio.PlayOneShot(a_clock);
        Task.updateTaskRate(1, 0);
        Task.updateTaskRate(1, 1);
    }

    /// <summary>
    /// isFlee skips the charge of itemusegold[3], and no check of isHaveBackTime is made here.
    /// </summary>
    public void toUseTimeClock(bool isFlee)
    {
        if (!isFlee)
        {
            gold -= itemusegold[3];
        }
        PlayerPrefs.SetInt("gold", gold);
        Achievement2.addcondition((int)Achievement2Type.itemuse, 1, false);
        PlayerPrefs.SetInt("frequency_itemtime", frequency_itemtime);
        Achievement.updateAchRate((int)AchievementsType.itemTimeClock, frequency_itemtime);
        Achievement.updateAchRate((int)AchievementsType.guaji, frequency_itemtime);
        m_audio.PlayOneShot(a_clock);
        isHaveBackTime = false;
        Instantiate(FX_BackInTime);
        BackTimeClock.instance.startClock();
        Task.updateTaskRate(1, 0);
        Task.updateTaskRate(1, 1);
    }

    /// <summary>
    /// 障碍球不参与气泡碰撞
    /// </summary>
    /// <returns></returns>
    public bool isItemShootJelly(Jelly j)
    {
        // These four types return true; null and every other type return false.
        if (j != null)
        {
            switch (j.m_type)
            {
                case Jelly.TYPE_ID.Wild_百搭:
                case Jelly.TYPE_ID.MagicGrapes_葡萄:
                case Jelly.TYPE_ID.Flame_火焰果:
                case Jelly.TYPE_ID.Iron:
                    return true;
            }
        }
        return false;
    }

    public void addClockFX() {
        Instantiate(FX_BackInTime);
    }

    private ArrayList correctJellyList;
    private Jelly thirdJelly;
    /// <summary>
    /// Keeps each palette colour that still appears on the board, once, in board order; an empty
    /// board leaves the list empty, which checkSomeJellyInC_list reports as 2.
    /// </summary>
    public void checkCorrectJellys()
    {
        correctJellyList = new ArrayList();
        if (JellysData.instance.m_jellyList.Count == 0)
        {
            Debug.Log("111111111111111111111111111112222222222222222222");
            return;
        }
        Jelly.TYPE_ID[] rankJelly = newJellyTypes;
        foreach (Jelly j in JellysData.instance.m_jellyList)
        {
            for (int i = 0; i < rankJelly.Length; i++)
            {
                if (j.m_type == rankJelly[i] && !correctJellyList.Contains(j.m_type))
                {
                    correctJellyList.Add(j.m_type);
                }
            }
        }
    }

    /// <summary>
    /// 检查里面有没有 射击球
    /// -1为 不是正确列表的球 1为是  2为正确列表为空 3为大师关卡
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int checkSomeJellyInC_list(Jelly.TYPE_ID type)
    {
        // Codes: 3 master level, 2 empty list, 1 type present, -1 type absent; the master test
        // comes first, so master levels never reach the list.
        if (RankData.isMasterRank())
        {
            return 3;
        }
        if (correctJellyList.Count == 0)
        {
            return 2;
        }
        foreach (Jelly.TYPE_ID t in correctJellyList)
        {
            if (t == type)
            {
                return 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// True only when the board list exists and no jelly in it has isMountJ set.
    /// </summary>
    private bool checkSomeJellyInList()
    {
        if (JellysData.instance.m_jellyList == null)
        {
            Debug.Log("111111111111111111111111");
            return false;
        }
        foreach (Jelly j in JellysData.instance.m_jellyList)
        {
            if (j.isMountJ)
            {
                return false;
            }
        }
        Debug.Log("111111111111111111111111");
        return true;
    }

    /// <summary>
    /// Start replaces this with a farther z in TimeMode.
    /// </summary>
    private Vector3 nextJellyPos = new Vector3(1.990752f, 0.0f, 4.01392f);
    public void addNextJelly()
    {
        Transform jellyPrefab = null;
        // Picks the waiting jelly's type in order: random palette colour when the level has no
        // script, then the queue entry before the last, then the script at shootIndex + 1, then a
        // random palette colour.
        Jelly.TYPE_ID[] jellyShoots = RankData.instance.m_关卡数[RankData.rank].m_射击球;
        Jelly.TYPE_ID t;
        if (jellyShoots == null)
        {
            jellyShoots = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
            t = jellyShoots[Random.Range(0, jellyShoots.Length)];
            t = getNewType(t);
            jellyPrefab = JellysData.instance.FindJelly(t);
        }
        else if (changeShootJellyList.Count > 1)
        {
            // The last queue entry is the current shot, so the entry before it is the waiting one.
            t = (Jelly.TYPE_ID)changeShootJellyList[changeShootJellyList.Count - 2];
            jellyPrefab = JellysData.instance.FindJelly(t);
        }
        else if (shootIndex + 1 < jellyShoots.Length - 1)
        {
            // The script branch needs shootIndex + 1 < Length - 1; with five entries it reads
            // indices up to 3, after which random palette colours are used.
            t = jellyShoots[shootIndex + 1];
            if (t == Jelly.TYPE_ID.Random)
            {
                Jelly.TYPE_ID[] rankJelly = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
                t = rankJelly[Random.Range(0, rankJelly.Length)];
            }
            t = getNewType(t);

            if (JellysData.instance.FreeWildJellyNum > 0)
            {
                JellysData.instance.FreeWildJellyNum--;
                t = Jelly.TYPE_ID.Wild_百搭;
            }

            jellyPrefab = JellysData.instance.FindJelly(t);
        }
        else
        {
            jellyShoots = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
            t = jellyShoots[Random.Range(0, jellyShoots.Length)];
            t = getNewType(t);

            if (JellysData.instance.FreeWildJellyNum > 0)
            {
                JellysData.instance.FreeWildJellyNum--;
                t = Jelly.TYPE_ID.Wild_百搭;
            }
            jellyPrefab = JellysData.instance.FindJelly(t);
        }


        Transform jellyInstance = (Transform)Instantiate(jellyPrefab, nextJellyPos, Quaternion.identity);
        m_nextsj = jellyInstance.GetComponent<Jelly>();
        //射击球需要子弹碰撞检测
        m_nextsj.rigidbody.isKinematic = true;

        m_nextsj.m_state = Jelly.State.BESHOOT;
        // Same board check as addShootJelly, applied to the waiting jelly.
        if (!isItemShootJelly(m_nextsj))
        {
            int check = checkSomeJellyInC_list(m_nextsj.m_type);
            if (check == -1)
            {
                //与上面小球数量有关
                if (JellysData.instance.getLaveJellyInList(m_nextsj.m_type) == 0)
                {
                    Destroy(m_nextsj.gameObject);
                    jellyPrefab = JellysData.instance.FindJelly((Jelly.TYPE_ID)correctJellyList[Random.Range(0, correctJellyList.Count)]);
                    jellyInstance = (Transform)Instantiate(jellyPrefab, nextJellyPos, Quaternion.identity);
                    m_nextsj = jellyInstance.GetComponent<Jelly>();
                    //射击球需要子弹碰撞检测
                    m_nextsj.rigidbody.isKinematic = true;

                    m_nextsj.m_state = Jelly.State.BESHOOT;
                }
            }
            else if (check == 2)
            {
                ArrayList SJList = JellysData.instance.getLaveJellyInList();
                if (SJList.Count > 0 && JellysData.instance.getLaveJellyInList(m_nextsj.m_type) == 0)
                {
                    Destroy(m_nextsj.gameObject);
                    jellyPrefab = JellysData.instance.FindJelly((Jelly.TYPE_ID)SJList[Random.Range(0, SJList.Count)]);
                    jellyInstance = (Transform)Instantiate(jellyPrefab, nextJellyPos, Quaternion.identity);
                    m_nextsj = jellyInstance.GetComponent<Jelly>();
                    //射击球需要子弹碰撞检测
                    m_nextsj.rigidbody.isKinematic = true;

                    m_nextsj.m_state = Jelly.State.BESHOOT;
                }
            }
        }

        // Both flags are cleared here, so a queue started by an item affects only the shot and
        // next chosen after it.
        isFirst = false;
        isFirstChangeShootj = false;
    }

    /// <summary>
    /// Drops the queue entry just fired and moves the script position on; toShootJelly calls this
    /// for every shot, item or not.
    /// </summary>
    public void updateShootJnum()
    {
        updateChangeShootList();
        shootIndex++;
    }

    public void updateChangeShootList()
    {
        if (changeShootJellyList.Count > 0)
        {
            changeShootJellyList.RemoveAt(changeShootJellyList.Count - 1);
        }
    }

    public void setNextJellyShow(bool isb)
    {
        if (m_nextsj != null)
        {
            m_nextsj.gameObject.SetActive(isb);
        }
    }

    /// <summary>
    /// 获取当前发射球型
    /// </summary>
    public Jelly.TYPE_ID getShootJtype()
    {
        if (m_getShootJelly != null)
        {
            return m_getShootJelly.m_type;
        }
        return Jelly.TYPE_ID.NULL;
    }

    /// <summary>
    /// After more than 3 seconds without a shot, a board check runs for the shot's type, or for
    /// AirBubbles_空气泡 on rank 3, and always for Clearance_柠檬; the timer then restarts.
    /// </summary>
    private void updateNoShoot()
    {
        if (m_getShootJelly == null)
        {
            return;
        }
        noShootTime += Time.deltaTime;
        if (noShootTime > 3)
        {
            //闪电兔 射出去之前就消除了达成
            if (RankData.rank == 3)
            {
                JellysData.instance.checkAllSameJelly_(Jelly.TYPE_ID.AirBubbles_空气泡);
            }
            else {
                JellysData.instance.checkAllSameJelly_(m_getShootJelly.m_type);
            }

            JellysData.instance.checkAllSameJelly_(Jelly.TYPE_ID.Clearance_柠檬);

            noShootTime = 0;
        }
    }

    //破坏弹存在时间
    float ironlifetime;
     /// <summary>
     /// Remaining delay before another smart TV confirm is accepted.
     /// </summary>
     private float stv_press_delay=0;

    /// <summary>
    /// Reset to 0 by toShootJelly.
    /// </summary>
    float noShootTime;

    /// <summary>
    /// Items fired this level; the achievements below trigger only on the exact values 5 and 10.
    /// </summary>
    private int itemusenums = 0;
    [HideInInspector]
    //子弹数目
    public int shootnum = 0;//射击球个数，射击后加一

    /// <summary>
    /// 正在射击 收到速度  到碰撞结束的标志
    /// </summary>
    public static bool isShootJelly = false;

    /// <summary>
    /// 发射射击球
    /// </summary>
    public void toShootJelly()
    {
        
        // Launches the loaded shot. Magic grapes fly to targetpos and start the extra volley;
        // other shots get a physics impulse and record item statistics. Both paths end with
        // updateShootJnum.
        if (m_getShootJelly == null)
        {
            return;
        }
        // With no steps left in StepMode nothing is fired: master levels show the lose panel and
        // other levels the revive panel.
        if (RankData.instance.gamemode == RankData.GameMode.StepMode && JellysData.instance.isNoSteps())
        {
            if (RankData.isMasterRank())
            {
                loseInterface.instance.toShowLoseInterface(0);
            }
            else
            {
                fuhuoInterface.instance.toShow(0);
            }
            return;
        }
        JellysData.instance.resetShapeShoot();
        isShootJelly = true;
        isShooted = true;

        // The snapshot is taken before any step, score or jelly changes below.
        saveLastStep();

        noShootTime = 0;
        JellysData.instance.updateSteps(-1);
        JellysData.instance.cleaningDeyingJellys();

        shootnum++;
        GameUi.instance.toDestoryItemPrompt();

        RankData.addAirNum = 0;
        //设置射击球内容，轨道控制
        if (m_getShootJelly.m_type == global::Jelly.TYPE_ID.MagicGrapes_葡萄)
        {
            // Indexed by itemuprate[2], so upgrade levels 0 to 10 are valid. Level 0: a roll below
            // 20 gives 5 + 1 = 6 grapes, otherwise 3 + 1 = 4; at level 10 the chance is 100 and
            // the count is always 8.
            int[] ms_r = new int[] { 3, 3, 3, 4, 4, 4, 5, 5, 5, 6, 7 };
            int[] ms_r2 = new int[] { 5, 5, 5, 6, 6, 6, 7, 7, 7, 7, 7 };
            int[] randoms = new int[] { 20, 50, 80, 20, 50, 80, 20, 40, 80, 50, 100 };

            int rm = Random.Range(0, 100);
            shootMlen = ms_r[itemuprate[2]] + 1;
            if (rm < randoms[itemuprate[2]])
            {
                shootMlen = ms_r2[itemuprate[2]] + 1;
            }
            // The first extra grape waits 0.5 s; addShootMagicGrapes spaces the rest 0.05 s apart.
            shootMlater = 0.5f;
            m_getShootJelly.toShoot(targetpos, 20);
            m_SimulationJelly.toShoot(targetpos, 50);

            if (Fog.instance != null)
            {
                Fog.instance.toDissipate();
            }
           
            frequency_itemmagic++;
            itemusenums++;
            PlayerPrefs.SetInt("frequency_itemmagic", frequency_itemmagic);
        }
        else
        {
            // The helper and the shot fly in the same direction, the helper with 1.8 times and the
            // shot with 1.2 times the vector to the aim point, both with the 0.23 flight radius.
            m_SimulationJelly.rigidbody.isKinematic = false;
            m_SimulationJelly.rigidbody.useGravity = false;
            Vector3 v = getSimulationShootPos - m_SimulationJelly.transform.position;
            m_SimulationJelly.toAddForceAtPosition(v * 1.8f, ForceMode.Impulse);
            m_SimulationJelly.setColliderR(0.23f);
            m_SimulationJelly.afterEjectionTime = -1;
            if (m_getShootJelly.m_type == Jelly.TYPE_ID.Iron)
            {
                m_SimulationJelly.afterEjectionTime = -2;
            }

            m_getShootJelly.rigidbody.isKinematic = false;
            m_getShootJelly.rigidbody.useGravity = false;
            v = getShootPosition - m_getShootJelly.transform.position;
            m_getShootJelly.toAddForceAtPosition(v * 1.2f, ForceMode.Impulse);
            m_getShootJelly.setColliderR(0.23f);
            // The trail and lastShootJ are set only on this path, not for magic grapes.
            adddShootFX();
            lastShootJ = m_getShootJelly;
            JellysData.instance.changeJellyListTrigger(false);
            switch (m_getShootJelly.m_type)
            {
                case Jelly.TYPE_ID.Lightning_闪电豆:
                    itemusenums++;
                    Achievement2.addcondition((int)Achievement2Type.itemuse, 1, false);
                    PlayerPrefs.SetInt("frequency_itemlb", frequency_itemlb);
                    break;
                case Jelly.TYPE_ID.Flame_火焰果:
                    itemusenums++;
                    Achievement2.addcondition((int)Achievement2Type.itemuse, 1, false);
                    PlayerPrefs.SetInt("frequency_itemflame", frequency_itemflame);
                    break;
                case Jelly.TYPE_ID.Iron:
                    // Iron life comes from itemuprate[0], valid from 0 to 9; level 0 gives 7. In
                    // TimeMode the life is raised to 10000 with a 0.5 s flight timer, otherwise
                    // the timer is 3 s and the item counts as used.
                    int[] ironhp = new int[] { 7,8,9,10,11,12,13,14,15,16};
                    m_getShootJelly.setIronLife(ironhp[itemuprate[0]]);
                    if (RankData.instance.gamemode == RankData.GameMode.TimeMode)
                    {
                        ironlifetime = 0.5f;
                        m_getShootJelly.setIronLife(10000);
                        list_fastMode_shooticon.Add(m_getShootJelly);
                    }
                    else
                    {
                        ironlifetime = 3f;
                        Achievement2.addcondition((int)Achievement2Type.itemuse, 1, false);
                        itemusenums++;
                    }
                    JellysData.instance.changeJellyListTrigger(true);
                    PlayerPrefs.SetInt("frequency_itemlb", frequency_itemlb);
                    break;
            }

            // A non-Iron shot destroys every Iron jelly left from TimeMode power shots.
            if (m_getShootJelly.m_type != Jelly.TYPE_ID.Iron)
            {
                for (int i = 0; i < list_fastMode_shooticon.Count; i++)
                {
                    Jelly j = (Jelly)list_fastMode_shooticon[i];
                    if (j != null)
                    {
                        Destroy(j.gameObject);
                    }
                }
                list_fastMode_shooticon = new ArrayList();
            }

            if (frequency_itemlb > 0 && frequency_itemflame > 0 && frequency_itemlb > 0 && timeclocknum > 0 && frequency_itemmagic > 0)
            {
                Achievement2.addcondition((int)Achievement2Type.itementire, 1, false);
            }
            if (itemusenums == 5)
            {
                Achievement2.addcondition((int)Achievement2Type.itemuse5, 1, false);
            }
            else if (itemusenums == 10)
            {
                Achievement2.addcondition((int)Achievement2Type.itemuse10, 1, false);
            }
            isb = true;
        }
        updateShootJnum();
    }
    public Transform shootMagicGrapes;
    /// <summary>
    /// -1 means no volley; a positive value is the number of grapes still to fire. Update blocks
    /// all control while it is above -1.
    /// </summary>
    private int shootMlen = -1;
    private float shootMlater = 0.5f;
    /// <summary>
    /// Radius around targetpos in which extra grapes look for board jellies.
    /// </summary>
    private float placementRange = 3f;
    private void addShootMagicGrapes()
    {
        // Fires one grape each time the delay runs out, so a count of 4 fires 4 grapes and then
        // passes through 0 back to -1.
        if (shootMlen > 0)
        {
            shootMlater -= Time.deltaTime;
            if (shootMlater <= 0)
            {
                shootMlen--;
                shootMlater = 0.05f;

                // Aims at a random board jelly within 3 units of targetpos, with y set to 0; when
                // none is near, a random point in a square of half-width 3 around targetpos is
                // used.
                ArrayList posList = getPointRangeJellyPos(new Vector3(targetpos.x, 0, targetpos.z), placementRange);
                Vector3 cp = Vector3.zero;
                if (posList.Count > 0)
                {
                    cp = (Vector3)posList[Random.Range(0, posList.Count)];
                }
                else
                {
                    cp = new Vector3(targetpos.x + Random.Range(-placementRange, placementRange), targetpos.y, targetpos.z + Random.Range(-placementRange, placementRange));
                }
                Transform magic = (Transform)Instantiate(shootMagicGrapes, Gun.instance.gunmuzzle_pos + new Vector3(0, 2f, 0), Quaternion.identity);
                // This local hides the field of the same name, so the loaded shot is not replaced
                // by the grape.
                Jelly m_getShootJelly = magic.GetComponent<Jelly>();
                m_getShootJelly.m_state = Jelly.State.BESHOOT;
                m_getShootJelly.toShoot(cp, 20);

            }
        }
        else if (shootMlen == 0)
        {
            shootMlen = -1;
        }
    }

    /// <summary>
    /// 获取半径范围r的小球坐标列表
    /// </summary>
    /// <param name="point"></param>
    /// <param name="r"></param>
    /// <returns></returns>
    private ArrayList getPointRangeJellyPos(Vector3 point, float r)
    {
        // Uses full 3D distance and skips destroyed entries.
        ArrayList list = new ArrayList();
        foreach (Jelly j in JellysData.instance.m_jellyList)
        {
            if (j != null)
            {
                float dis = Vector3.Distance(j.transform.position, point);
                if (dis <= r)
                {
                    list.Add(j.transform.position);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// winshootDelay counts down to the next reward jelly, winshootDelay_max is the next interval
    /// and windownDelay is the amount it shrinks by each time; windownDelay of 0 means no win
    /// animation.
    /// </summary>
    private float winshootDelay;
    private float winshootDelay_max;
    private float windownDelay;
    /// <summary>
    /// Reward jellies still in flight; the animation ends only when all of them are gone.
    /// </summary>
    private ArrayList winShootJellyList;
    [HideInInspector]
    public int winShootNum;

    /// <summary>
    /// 胜利后把剩余步数发射成小球飞到场景
    /// </summary>
    /// <returns></returns>
    private bool updateWinShootJelly()
    {
        // Returns true while the animation should block Update. Step and master levels fire one
        // jelly per interval until the steps run out, then wait for the jellies to be destroyed
        // before showing the win. Other modes return false at once.
        if (windownDelay == 0)
        {//该动画完成的标志位
            return false;
        }

        switch (RankData.instance.gamemode)
        {
            case global::RankData.GameMode.StepMode:
            case RankData.GameMode.MasterMode:
                
                // Destroyed jellies compare equal to null and are removed while scanning.
                if (JellysData.instance.gameSteps <= 0)
                {
                    winshootDelay = winshootDelay_max = 0;
                    for (int i = 0; i < winShootJellyList.Count; i++)
                    {
                        Jelly j = (Jelly)winShootJellyList[i];
                        if (j == null)
                        {
                            winShootJellyList.RemoveAt(i);
                        }
                    }

                    // Clearing windownDelay here ends the animation, so this block and the star
                    // updates run once.
                    if (winShootJellyList.Count == 0)
                    {
                        windownDelay = 0;

                        RankData.updateC_StarRate(RankData.CommentonStarType.pass, 1);
                        if (!RankData.isShootOff)
                        {
                            RankData.updateC_StarRate(RankData.CommentonStarType.directly, 1);
                        }
                        //设置为完全透明
                        JellysData.instance.setLoseLineAlpha(0);

                        Gun.instance.toShowWin_Monkey();
                        JellysData.instance.toRescueedPartnersWin();

                        return false;
                    }

                    return true;
                }

                winshootDelay -= Time.deltaTime;
                if (winshootDelay < 0)
                {
                    // The current interval is the old maximum, and the maximum then shrinks by
                    // windownDelay down to 0.1 s. Example: delay 1 gives windownDelay 0.2 and gaps
                    // of about 1, 1, 0.8, 0.6, 0.4, 0.2, then 0.1 s.
                    winshootDelay = winshootDelay_max;
                    winshootDelay_max -= windownDelay;
                    if (winshootDelay_max < 0.1f)
                    {
                        winshootDelay_max = 0.1f;
                    }

                    //射出小球到场景     不同类型出现的概率相同
                    Jelly.TYPE_ID[] rankJelly = RankData.instance.m_关卡数[RankData.rank].m_随机总颜色;
                    // A random palette colour, taken without getNewType, is spawned at the muzzle
                    // and thrown toward a random x between -2.8 and 2.8, with gravity on.
                    Jelly winShootJelly = JellysData.instance.addJellyToScene(rankJelly[Random.Range(0, rankJelly.Length)], Gun.instance.gunmuzzle_pos, false);
                    getShootPosition = new Vector3(Random.Range(-2.8f, 2.8f), -0.2f, -0.6f);

                    Vector3 v = getShootPosition - winShootJelly.transform.position;

                    winShootJelly.m_state = Jelly.State.BESHOOT;
                    winShootJelly.rigidbody.isKinematic = false;
                    winShootJelly.rigidbody.useGravity = true;

                    winShootJelly.collider.isTrigger = false;
                    winShootJelly.toAddForceAtPosition(v * 2, ForceMode.Impulse);
                    winShootJelly.setColliderR(0.23f);

                    winShootJelly.lifeTime = Random.Range(0.5f, 1.5f);

                    winShootJelly.m_state = Jelly.State.SLIDE;

                    // Each reward jelly spends one step, which is what ends the loop.
                    JellysData.instance.updateSteps(-1);

                    //步数有变化
                    winShootJellyList.Add(winShootJelly);

                    //音效
                    Gun.instance.playShootSound();
                }

                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// 彩蛋动画播放完过关界面
    /// </summary>
    /// <returns></returns>
    public bool isWinShootJpushOver()
    {
        // True only after a win once every reward jelly is gone and the animation has ended.
        if (winShootJellyList == null)
            return false;
        if (isGameWin && winShootJellyList != null && winShootJellyList.Count == 0 && windownDelay == 0)
        {
            return true;
        }
        return false;
    }

    public bool isWinShootJelly()
    {
        if (windownDelay > 0)
        {
            return true;
        }
        return false;
    }
    private void initWinShootJelly()
    {
        winshootDelay = winshootDelay_max = 0;
        windownDelay = 0;
    }

    public void toWinShootJelly(float delay)
    {

        // Reports the last steps only on the first clear of this level.
        if (!isRanked[RankData.rank])
        {
            addLastSteps_TD();
        }

        if (JellysData.instance.gameSteps >= 10)
        {
            Huodong.updateReceiveHuoDong(7, 1);
        }

        winShootJellyList = new ArrayList();
        winShootNum = 0;
        // Firing starts only after the full delay has passed once.
        this.winshootDelay = this.winshootDelay_max = delay;

        //窗口体的次数首次是delay/5
        windownDelay = delay / 5;
        // The shot and the helper are removed, so UpdateShootJelly is not reached during the
        // animation and no new pair is made.
        if (m_getShootJelly != null)
        {
            Destroy(m_getShootJelly.gameObject);
        }
        if (m_SimulationJelly != null)
        {
            Destroy(m_SimulationJelly.gameObject);
            
        }



        GameUi.instance.updateItemAni(true);

        JellysData.instance.setLoseLineAlpha(0.4f);
    }

    /// <summary>
    /// 射击球脱离到动态
    /// </summary>
    /// <returns></returns>
    public bool isShooting()
    {
        // Requires a shot to exist.
        return m_getShootJelly.m_state == Jelly.State.SHOOTMOVE;
    }

    /// <summary>
    /// 获取射击方向
    /// </summary>
    /// <returns></returns>
    public Vector3 getShootPos()
    {
        return getShootPosition;
    }

    /// <summary>
    /// 交换两个小球
    /// </summary>
    public void changeJellyColor()
    {
        // Swaps only the two references and the trackball colour; UpdateShootJelly moves each
        // jelly to its new place on the following frames.
        if (m_nextsj != null && m_getShootJelly != null)
        {
            Debug.Log("交换颜色了。。。。。。。。。。。。。" + m_nextsj.m_type);
            Jelly temp;
            m_audio.PlayOneShot(a_shootJturn);
            temp = m_getShootJelly;
            m_getShootJelly = m_nextsj;
            m_nextsj = temp;
            Gun.instance.setTrackballColor(m_getShootJelly.m_type);
        }

    }

    /// <summary>
    /// 道具齐 与枪一起旋转
    /// </summary>
    /// <param name="gun"></param>
    /// <param name="angleSp"></param>
    public void roundJellytoGun(Gun gun, float angleSp)
    {
        // Rotates both jellies around the gun's vertical axis by the same angle so they turn with
        // it.
        if (m_getShootJelly != null)
        {
            m_getShootJelly.transform.RotateAround(gun.transform.position, Vector3.up, angleSp);
            m_nextsj.transform.RotateAround(gun.transform.position, Vector3.up, angleSp);
        }
    }

	public static void addlibao0() //气泡大礼包
    {
        // Gold goes through addGold, so it is saved and reported to Achievement2, and each of the
        // three item counts is raised by 2 and saved.
        addGold(2000);
        itemnum_flame += 2;
        PlayerPrefs.SetInt("itemnum_flame", itemnum_flame);
		itemnum_lb += 2;
		PlayerPrefs.SetInt("itemnum_lb", itemnum_lb);
		itemnum_magic += 2;
		PlayerPrefs.SetInt("itemnum_magic", itemnum_magic);
    }
}
