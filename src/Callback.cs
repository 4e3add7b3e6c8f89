/*
 * Turns string results from a purchase flow into game rewards. callback and paySuccess both end in
 * callbackstatic, which reads the product code last stored in ScriptForEgame.payCode. Result "0"
 * handles two codes, "exit" logs quit events and closes the app, and "1" grants the goods for the
 * stored code, writing changed counters to PlayerPrefs and saving once at the end. Branches call
 * scene singletons such as GameShop, ItemShop and RankSceneManager, so those instances must exist
 * when their code arrives.
 */
using UnityEngine;

public class Callback : MonoBehaviour {
	public static Callback instance;
	// Update is called once per frame
	void Update () {
	
	}
	void callback (string arg)
	{
		if (arg.Equals ("1")) {
			MyNGUI.Instance.clearChild ();
		}
		callbackstatic (arg);

	}

	public void paySuccess (string pay_index)
	{
		Debug.Log ("----------------UUUNITY-------------paySuccess"+pay_index);
		// The code is "00" followed by pay_index, so an index of "5" becomes "005", and the "1"
		// result then grants libao0 from ItemShop.
		ScriptForEgame.payCode = string.Format ("00"+pay_index);
		callbackstatic ("1");
		
	}

	public static void callbackstatic (string arg)
	{
		// Runs for every result, including exit.
		MyNGUI.Instance.shouGoumaitishi ();
		string text = ScriptForEgame.payCode;
		Debug.Log ("ScriptForEgame.payCode==="+ScriptForEgame.payCode);
		if (arg.Equals ("0")) {
			
			// For result "0", code "004" takes the revive failure path and "spc_16" closes the win
			// push window; other codes do nothing.
			if (text.Equals ("004")) {
				fuhuoInterface.instance.toFailFuhuo ();
			}else if(text.Equals("spc_16")){
				WinPushUi.instance.clickWinPushClose(null);
			}
		} else if(arg.Equals ("exit"))
		{
			// 正常退出 退出当前activity
			ScriptForPushSDK.Instance.wakeup();
			// Both analytics events are logged before Application.Quit.
			GameManager.addTD_StartGameQuit("正常退出");
			GameManager.addTD_EndGameInQuit();
			Application.Quit ();
		}else if(arg.Equals("1")){
			
			//移除处于计费状态下的窗口
			MyNGUI.Instance.clearChild();
			
			//接收支付结果
			if (text.Equals ("001")) {
				
				Debug.Log("买金币前");
				GameShop.instance.addGold1 ();
				Debug.Log("买金币后。。。");
			} else if (text.Equals ("002")) {

				GameShop.instance.addGold2 ();
			} else if (text.Equals ("003")) {
					// Code "003" serves two purchases: while ScriptForEgame.registration is set,
					// it completes the registration reward instead of the gold pack.
					if(ScriptForEgame.registration){
						Registration.instance.onClick_receiveb(null);
					}else {
						GameShop.instance.addGold3 ();
					}
			} else if (text.Equals ("005")) {
					
				ItemShop.instance.addlibao0();
				GameManager.addTD_ConsumeInfo("libao0","惊喜礼包");
				Android_Interface.instance.call_TD (203);
			} else if (text.Equals ("006")) {
					
				ItemShop.instance.addlibao1();
				GameManager.addTD_ConsumeInfo("libao1","优惠礼包");
			} else if (text.Equals ("007")) {
					
				ItemShop.instance.addlibao2();
				GameManager.addTD_ConsumeInfo("libao2","超值大礼包");
				Android_Interface.instance.call_TD (206);
			} else if (text.Equals ("008")) {
					
				ItemShop.instance.addlibao3();
				GameManager.addTD_ConsumeInfo("libao2","无限体力礼包");
				// Refills strength to strengthMax and stores both strength and gold right away.
				GameManager.strength = GameManager.strengthMax;
				GameManager.resTiliTime ();
				PlayerPrefs.SetInt ("strength", GameManager.strength);
				PlayerPrefs.SetInt ("gold", GameManager.gold);
				Android_Interface.instance.call_TD (209);
			} else if (text.Equals ("009")) {
				RankSceneManager.instance.click_fen1 ();
			}else if (text.Equals ("spc_22")) {
				ItemShop.instance.addlibao2();
				GameManager.addTD_ConsumeInfo("libao2","超值大礼包星星奖励推送购买");
			}else if (text.Equals ("004")) {
				fuhuoInterface.instance.toSucFuhuo ("付费复活");
			}else if (text.Equals ("008")) {
				RankLockUi.instance.tofastopen ();
			}else if (text.Equals ("buy_gold2_intask")) {
				Taskinshop.instance.toSucFastBuy ();
			}else if (text.Equals ("spc_0")) {
				// The spc_ reward branches add to GameManager counters and store each under a
				// PlayerPrefs key of the same name. The notice label and amount arrays line up
				// entry by entry.
				GameManager.fuHuoDrugNum+=2;
				PlayerPrefs.SetInt ("fuHuoDrugNum", GameManager.fuHuoDrugNum);
				RankSceneManager.instance.addNotice (new string[]{"复活药"}, new string[]{"+2"}, Vector3.zero);
				RankSceneManager.instance.updateHuodong();
			
			}else if (text.Equals ("spc_1")) {
				GameManager.gold+=1200;
				PlayerPrefs.SetInt ("gold", GameManager.gold);
				RankSceneManager.instance.addNotice (new string[]{"金币"}, new string[]{"+1200"}, Vector3.zero);
				RankSceneManager.instance.updateHuodong();
			}else if (text.Equals ("spc_2")) {
				GameManager.gold+=2400;
				PlayerPrefs.SetInt ("gold", GameManager.gold);
				GameManager.fuHuoDrugNum+=2;
				PlayerPrefs.SetInt ("fuHuoDrugNum", GameManager.fuHuoDrugNum);
				RankSceneManager.instance.addNotice (new string[]{"金币","复活药"}, new string[]{"+2400","+2"}, Vector3.zero);
				RankSceneManager.instance.updateHuodong();
			}else if (text.Equals ("spc_3")) {
				GameManager.gold+=2400;
				PlayerPrefs.SetInt ("gold", GameManager.gold);
				GameManager.strengthMax+=3;
				PlayerPrefs.SetInt ("strengthMax", GameManager.strengthMax);
				RankSceneManager.instance.addNotice (new string[]{"金币","体力上限"}, new string[]{"+2400","+3"}, Vector3.zero);
				RankSceneManager.instance.updateHuodong();
			}else if (text.Equals ("spc_4")) {

				ItemShop.instance.addlibao0();
				GameManager.addTD_ConsumeInfo("libao0","新手礼包活动推送购买");
			}else if (text.Equals ("spc_5")) {

				ItemShop.instance.addlibao1();
				GameManager.addTD_ConsumeInfo("libao1","优惠礼包活动推送购买");
			}else if (text.Equals ("spc_17")) {

				ItemShop.instance.addlibao2();
				GameManager.addTD_ConsumeInfo("libao2","超值大礼包活动推送购买");
			}else if (text.Equals ("spc_18")) {
				ItemShop.instance.addlibao0();
				GameManager.addTD_ConsumeInfo("libao0","新手礼包礼盒推送购买");
			}else if (text.Equals ("spc_19")) {
				
				ItemShop.instance.addlibao1();
				GameManager.addTD_ConsumeInfo("libao1","优惠礼包礼盒推送购买");
			}else if (text.Equals ("spc_20")) {
				
				ItemShop.instance.addlibao2();
				GameManager.addTD_ConsumeInfo("libao2","超值大礼包礼盒推送购买");
			}else if (text.Equals ("spc_21")) {
				ItemShop.instance.addlibao0();
				FastModeWin.instance.toTurnTable ();
				GameManager.addTD_ConsumeInfo("libao0","新手礼包极速关推送购买");
			}else if (text.Equals ("spc_14")) {
				// spc_14 and spc_15 also close PushUi and call fuhuoInterface.Clickfuhuob1B, so
				// both screens must exist.
				GameManager.addGold(1500);
				
				GameManager.fuHuoDrugNum+=2;
				PlayerPrefs.SetInt ("fuHuoDrugNum", GameManager.fuHuoDrugNum);
				PlayerPrefs.SetInt ("strengthMax", GameManager.strengthMax);
				PushUi.instance.click_closeb(null);
				fuhuoInterface.instance.Clickfuhuob1B ();
			}else if (text.Equals ("spc_15")) {
				
				GameManager.itemnum_lb+=3;
				PlayerPrefs.SetInt ("itemnum_lb", GameManager.itemnum_lb);
				GameManager.itemnum_flame+=3;
				PlayerPrefs.SetInt ("itemnum_flame", GameManager.itemnum_flame);
				GameManager.itemnum_magic+=2;
				PlayerPrefs.SetInt ("itemnum_magic", GameManager.itemnum_magic);
				GameManager.timeclocknum+=5;
				PlayerPrefs.SetInt ("timeclocknum", GameManager.timeclocknum);
				
				GameManager.fuHuoDrugNum+=6;
				PlayerPrefs.SetInt ("fuHuoDrugNum", GameManager.fuHuoDrugNum);
				PlayerPrefs.SetInt ("strengthMax", GameManager.strengthMax);
				PushUi.instance.click_closeb(null);
				fuhuoInterface.instance.Clickfuhuob1B ();
			}else if (text.Equals ("spc_16")) {
				// chaozhi_mark limits spc_16 to one reward; once it is 1, later purchases under
				// this code only close the win push window.
				if(GameManager.chaozhi_mark==0){
					GameManager.chaozhi_mark=1;
					PlayerPrefs.SetInt ("chaozhi_mark", GameManager.chaozhi_mark);
					if(ScriptForEgame.registration){
						Registration.instance.onClick_receiveb(null);
					}else {
						ItemShop.instance.addlibao0();
					}
				}
				WinPushUi.instance.clickWinPushClose(null);
			}
			// One Save covers every PlayerPrefs write made in the branch above.
			PlayerPrefs.Save();
			//用于处理游戏时间超长处理
			if(GameManager.instance!=null)
			GameManager.instance.isHaveBackTime=false;
		}

	}
}
