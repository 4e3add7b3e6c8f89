/*
 * Constants shared across the game: string keys that the stage, prop and stageManager classes pass
 * to GameCache to share run state, plus enums for logic scenes, sound IDs and run states. Several
 * key strings differ from their constant names, such as key_jinb_jishu holding "base_jinbi_jishu",
 * so callers must use the constants rather than retyping the strings.
 */
using UnityEngine;
/*
游戏常量数据
*/
public class GlobleValue  {
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of this enum matches no named member.
    /// </summary>
    public enum ENUM_LogicScene {

        CaiDan_LogicScene = 1,
        YouXiZhong_LogicScene = 2,

    }

    public const string key_jinbi_count = "player_jinbi_count"; //游戏币
    public const string key_max_score = "player_max_score"; //历史最高分
    public const string key_yinxiao = "player_yinxiao"; //SoundManager.cs
    public const string key_yinyue = "player_yinyue"; //SoundManager.cs
    public const string key_weekSignCount = "weekSignCount";//连续签到次数
    public const string key_signDay = "signDay";//签到日期，判断是否当天签到过
    public const string key_signCleanDay = "signCleanDay";//清楚签到日期次数

    public const string key_HasPiFu1 = "player_HasPiFu1";
    public const string key_HasPiFu2 = "player_HasPiFu2";
    public const string key_HasPiFu3 = "player_HasPiFu3";
    public const string key_UsePiFu = "player_UsePiFu";

    public const string key_prop_X2 = "tmp_prop_X2";//道具加倍
    public const string key_prop_X5 = "tmp_prop_X5";//道具加倍
    public const string key_prop_X10 = "tmp_prop_X10";//道具加倍

    public const string key_prop_Xjinbi = "tmp_prop_Xjinbi";//金币倍数
    public const string key_prop_Xshizi = "tmp_prop_Xshizi";//起始点
    public const string key_prop_Xwanmei = "tmp_prop_Xwanmei";//圆满
    public const string key_prop_Xwenhao = "tmp_prop_Xwenhao";//问号

    public const string key_game_score = "tmp_game_score";//游戏分数，结算界面显示用

    public const string key_jumpState = "tmp_jumpState";//游戏开始标志,用来判断游戏是否开始

    

    public const string key_game_level = "tmp_game_level";//游戏当前难度值
    public const string key_comb_jump = "tmp_comb_jump";//连续跳中计数
    public const string key_center_point = "tmp_center_point";//当前注点，播放声音用
    public const string key_nextStage_isX = "tmp_nextStage_isX";//跳转方向标志
    public const string key_life_count = "tmp_life_count";//游戏当前生命值
    public const string key_jump = "tmp_jump"; //当前玩家当前台子数
    /// <summary>
    /// stage.calculateScore multiplies the score of each landing by the value stored under this
    /// key.
    /// </summary>
    public const string key_score_jishu = "base_score_jishu";//连续得分//
    public const string key_putao_jishu = "base_putao_jishu";//紫葡萄道具
    public const string key_tieqiu_jishu = "base_tieqiu_jishu";//铁球道具
    public const string key_zhadan_jishu = "base_zhadan_jishu";//炸弹道具
    public const string key_jinb_jishu = "base_jinbi_jishu";//金币道具吃到的个数

    /// <summary>
    /// stageManager.getCurStageDistanece writes the horizontal distance here as a double.
    /// </summary>
    public const string key_stage_dis = "tmp_stage_dis";//当前台子和下一个台子的距离，判断应用计算弹力和方向使用

    //音效枚举
    public enum Audio_ID
    {
        Button_Click=0,
        Prop_Brith = 1,
        Prop_Coin=2,
        Prop_Other = 3,
        Player_Jump=4,
        Player_JumpCenter=5,
        Player_Ready = 6,
        Player_FuHuo = 7,
        Jump_Fail = 8,
        Game_Over=9,

        /// <summary>
        /// stageManager passes BG_battle to MySoundManager.playYinYue when it starts, while prop
        /// passes the effect IDs above to playYinXiao.
        /// </summary>
        BG_Menu = 10,
        BG_battle=11,
    }
    /// <summary>
    /// Members take the implicit values 0 to 4 in the order listed, so Run_Normal is the default.
    /// </summary>
    public enum Game_RunState
    {
		Run_Normal,
		Run_TimeOver,
        Run_TryAgain,
        Run_End,
        Run_Pause,
    }
}
