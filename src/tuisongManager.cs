/*
 * Shows a push gift-pack popup for ids 1 to 3, but only after getLiBaoShowType has stored a
 * nonzero show type from the Android interface. That value is also passed to the popup. The object
 * survives scene loads, and Awake makes the latest copy the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
public class tuisongManager : MonoBehaviour {
	public static tuisongManager instance = null;
	
	private int _tuisong_id;//推送ID
	 private int _tuisong_flog;//显示礼包弹窗 0为 不显示 其他显示
	private static Dictionary<string, int> cg;



	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	public void showTuiSong(int tuisong_id){

		_tuisong_id = tuisong_id;

		switch (_tuisong_id) {
		case 1://冲值礼包
			showLiBao("chaozhilibao");
			break;
		case 2://体力无限礼包
			showLiBao("tiliwuxianlibao");	
			break;
		case 3://惊喜礼包
			showLiBao("jingxilibao");	
			break;
		}

	}



	private void showLiBao(string libao_name){

			// The flag starts at 0, so nothing shows until getLiBaoShowType returns nonzero; each
			// branch logs its analytics code before opening its popup.
			if (_tuisong_flog > 0) {
				switch (libao_name) {
				case "chaozhilibao":
					Android_Interface.instance.call_TD (204);
					MyNGUI.Instance.showChaozhilibao(_tuisong_flog);
					break;
				case "tiliwuxianlibao":
					Android_Interface.instance.call_TD (207);
					MyNGUI.Instance.showwuxiantililibao(_tuisong_flog);
					break;
				case "jingxilibao":
					Android_Interface.instance.call_TD (201);
					MyNGUI.Instance.showjingxilibao(_tuisong_flog);
					break;
				default:
					break;
				}

			} 

		

	}

	/// <summary>
	/// 获取礼包相关数据，如果是0，则不弹出礼包UI。
	/// </summary>
	public int getLiBaoShowType(int _tuisong_id){

		// The parameter hides the field of the same name, so only the flag is stored here.
		_tuisong_flog = Android_Interface.instance.getShowType_TS (_tuisong_id);
		return _tuisong_flog;
	}
}
