/*
 * Handles purchases and exiting. pay maps the many offer aliases onto nine base codes and turns
 * the code into a number from 1 to 9, or 0 if the code is unknown. It stores that number on
 * MyNGUI.Instance.gmts and passes it to Android_Interface on Android; elsewhere it reports through
 * Callback.callbackstatic("0") at once. The incoming alias and the registration flag remain in
 * static fields after the call. Instance creates a single object lazily.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptForEgame {
	
	/// <summary>
	/// Offer-specific aliases; pay rewrites each of these to one of the base codes below before
	/// choosing the number.
	/// </summary>
	public const string specific_huodong_fuhuo= "spc_0";
	public const string specific_huodong_gold1= "spc_1";
	public const string specific_huodong_gold2= "spc_2";
	public const string specific_huodong_gold3= "spc_3";
	public const string specific_huodong_libao1= "spc_4";
	public const string specific_huodong_libao2= "spc_5";
	public const string specific_itemup_1= "spc_6";
	public const string specific_itemup_2= "spc_7";
	public const string specific_itemup_3= "spc_8";
	public const string specific_itemup_4= "spc_9";
	public const string specific_itemupall_1= "spc_10";
	public const string specific_itemupall_2= "spc_11";
	public const string specific_itemupall_3= "spc_12";
	public const string specific_itemupall_4= "spc_13";
	public const string specific_fuhuo_1= "spc_14";
	public const string specific_fuhuo_2= "spc_15";
	public const string specific_win_libao= "spc_16";
	public const string specific_huodong_libao3= "spc_17";
	public const string lihe_libao0= "spc_18";
	public const string lihe_libao1= "spc_19";
	public const string lihe_libao2= "spc_20";
	public const string jisu_libao0= "spc_21";
	public const string xx_libao2= "spc_22";
	
	/// <summary>
	/// Base codes: the switch in pay turns 001 through 009 into 1 through 9 in order, and
	/// buy_gold2_intask is first rewritten to buy_gold2.
	/// </summary>
	public const string buy_gold2_intask = "buy_gold2_intask";
	public const string buy_gold0="001";
	public const string buy_gold1="002";
	public const string buy_gold2="003";
	public const string buy_fuhuo="004";
	public const string buy_libao0="005";
	public const string buy_libao1="006";
	public const string buy_libao2="007";
    public const string buy_tili = "008";
    public const string buy_1fen = "009";
	
	private AndroidJavaClass plugin;
	
	private static ScriptForEgame _instance;
	/// <summary>
	/// Creates the instance and runs init on first access only.
	/// </summary>
	public static ScriptForEgame Instance {
		get {
			if (_instance == null) {
				_instance = new ScriptForEgame ();
				_instance.init ();
			}
			return _instance;
		}
	}
	
	private void init () {
	}
	
	public static string payCode;
	public static bool registration;
	public static int fuhuoid;
	private static Dictionary<string, int> da;
	public void pay (string alias, string gameObject, string runtimeScript, bool isRegistration) {
		// The alias is saved as passed, before the chain below rewrites the local copy.
		payCode = alias;
		registration = isRegistration;
		
		// Stays 0 when the alias matches no base code, and 0 is then forwarded as the purchase
		// number.
		int gmts=0;
		// Several aliases share a base code. For example, specific_itemup_3 becomes buy_gold0 and
		// then 1, and specific_huodong_gold3 becomes buy_gold2 and then 3. Aliases not listed pass
		// through unchanged, and a null alias throws here.
		if(alias.Equals(buy_gold2_intask)){
			alias = buy_gold2;
		}else if(alias.Equals(specific_huodong_fuhuo)){
			alias = buy_fuhuo;
		}else if(alias.Equals(specific_huodong_gold1)){
			alias = buy_gold1;
		}else if(alias.Equals(specific_huodong_gold2)){
			alias = buy_gold2;
		}else if(alias.Equals(specific_huodong_gold3)){
			alias = buy_gold2;
		}else if(alias.Equals(specific_huodong_libao1)){
			alias = buy_libao0;
		}else if(alias.Equals(specific_huodong_libao2)){
			alias = buy_libao1;
		}else if(alias.Equals(specific_itemup_1)){
			alias = buy_gold0;
		}else if(alias.Equals(specific_itemup_2)){
			alias = buy_gold0;
		}else if(alias.Equals(specific_itemup_3)){
			alias = buy_gold0;
		}else if(alias.Equals(specific_itemup_4)){
			alias = buy_gold0;
		}else if(alias.Equals(specific_itemupall_1)){
			alias = buy_gold2;
		}else if(alias.Equals(specific_itemupall_2)){
			alias = buy_gold2;
		}else if(alias.Equals(specific_itemupall_3)){
			alias = buy_gold2;
		}else if(alias.Equals(specific_itemupall_4)){
			alias = buy_gold2;
		}else if(alias.Equals(specific_fuhuo_1)){
			alias = buy_libao1;
		}else if(alias.Equals(specific_fuhuo_2)){
			alias = buy_libao2;
		}else if(alias.Equals(specific_win_libao)){
			alias = buy_libao0;
		}else if(alias.Equals(specific_huodong_libao3)){
			alias = buy_libao2;
		}else if(alias.Equals(lihe_libao0)){
			alias = buy_libao0;
		}else if(alias.Equals(lihe_libao1)){
			alias = buy_libao1;
		}else if(alias.Equals(lihe_libao2)){
			alias = buy_libao2;
		}else if(alias.Equals(jisu_libao0)){
			alias = buy_libao0;
		}else if(alias.Equals(xx_libao2)){
			alias = buy_libao2;
		}
		
		switch(alias){
		case buy_gold0:
			gmts=1;
			break;
		case buy_gold1:
			gmts=2;
			break;
		case buy_gold2:
			gmts=3;
			break;
		case buy_fuhuo:
			gmts=4;
			break;
		case buy_libao0:
			gmts=5;
			break;
		case buy_libao1:
			gmts=6;
			break;
		case buy_libao2:
			gmts=7;
            break;
        case buy_tili:
            gmts = 8;
            break;
        case buy_1fen:
            gmts = 9;
            break;
		}
		
		
		
		Debug.Log (gmts);
		MyNGUI.Instance.gmts = gmts;
		
		
		// The payment goes to the phone's pay SDK, whose result comes back through Callback; off
		// Android it answers as the SDK does when the payment fails.
		if (RuntimePlatform.Android == Application.platform) {
			Android_Interface.instance.call_pay(gmts);
		} else {
			Callback.callbackstatic("0");
		}
	}
	
	/// <summary>
	/// Overload for non-registration purchases; it passes false for isRegistration.
	/// </summary>
	public void pay (string alias, string gameObject, string runtimeScript) {
		pay(alias, gameObject, runtimeScript, false);
	}
	
	public void moreGame () {
	}
	
	public void dial () {
	}
	
	/// <summary>
	/// PlayerPrefs are saved before either the Android exit call or the in-game exit box.
	/// </summary>
	public void exitGame () {
		PlayerPrefs.Save ();
		
		if(RuntimePlatform.Android == Application.platform){
			Android_Interface.instance.call_exit();
		}else{
			ExitBox.instance.toShow();
		}
	}
	
	/// <summary>
	/// Always reports music as enabled.
	/// </summary>
	public bool isMusicEnabled () {
		return true;
	}
	
	
}
