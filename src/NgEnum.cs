/// <summary>
/// 各个下拉列表，Enum的Int值
/// </summary>
public class NgEnum
{
	public enum AXIS { X = 0 , Y , Z };
	public enum TRANSFORM { POSITION = 0 , ROTATION , SCALE };
    /// <summary>
    /// Labels for texture sizes, each matching the integer at the same index in
    /// m_TextureSizeIntters.
    /// </summary>
    public static string[] m_TextureSizeStrings = {"32","64","128","256","512","1024","2048","4096"};

	public static int[] m_TextureSizeIntters = {32,64,128,256,512,1024,2048,4096};


}
