using UnityEngine;


/// <summary>
/// Static holder for language list state shared across scripts.
/// </summary>
public class Globe {

    public static  GameObject ListPanel;//语言列表
    public static int list_count;//语言总数
    public static int list_currentIndex;//当前索引
    public static int list_offset;//偏移量
    public static string list_go_name;//当前使用的语言控件名字

}
