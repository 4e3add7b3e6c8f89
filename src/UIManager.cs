/*
 * Shows one panel at a time from UI_Panel_list. Start hides every panel and then shows the default
 * one. ChangeShowUI shows only the panel whose name matches. PushShowUI saves the first active
 * panel on a stack and pauses it before opening the named panel; PopShowUI resumes the top saved
 * panel and hides the named one. Awake initializes MyGameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	/**
	 *  UI界面的管理器
	 * */
	//管理的界面
	public List< GameObject> UI_Panel_list;
	//默认的界面
	public GameObject Default_Show_UI;
	private Stack<GameObject> pushSenderStack = new Stack<GameObject>();

	private void Awake() {
		//初始化管理器
		MyGameManager.Instance.Initialization ();
	}
	// Use this for initialization
	void Start () {
		//所有的界面属性的改变
		for(int i = 0 ; i < UI_Panel_list.Count ; i++){
			UI_Panel_list[i].SetActive(false);
		}
		//默认的界面
		Default_Show_UI.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//切换UI界面
	public void ChangeShowUI( string panel_name ){
		for(int i = 0 ; i < UI_Panel_list.Count ; i++){
			// Names must match exactly; a name with no match hides every panel.
			bool is_show = UI_Panel_list[i].name.Equals(panel_name);
			UI_Panel_list[i].SetActive( is_show );
		}
	}
	//返回之前的界面
	public void PopShowUI( string panel_name ){
		//先进行返回
		if (pushSenderStack.Count > 0) {
			// DontRequireReceiver keeps panels without a resume handler from logging errors.
			pushSenderStack.Peek ().SendMessage ("UISenderResume", SendMessageOptions.DontRequireReceiver);
			pushSenderStack.Pop ();
		}
		//进行确认
		for(int i = 0 ; i < UI_Panel_list.Count ; i++){
			bool is_sc = UI_Panel_list[i].name.Equals(panel_name);
			if( is_sc ){
				UI_Panel_list[i].SetActive( false );
				break;
			}
		}
	}
	//顶起新的UI界面
	public void PushShowUI( string panel_name ){
		//记录上个界面
		for(int i = 0 ; i < UI_Panel_list.Count ; i++){
			// Only the first active panel in list order is saved and paused.
			if(UI_Panel_list[i].activeSelf){
				pushSenderStack.Push(UI_Panel_list[i]);
				UI_Panel_list[i].SendMessage("UISenderPause",SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
		//打开新的界面
		for(int i = 0 ; i < UI_Panel_list.Count ; i++){
			bool is_show = UI_Panel_list[i].name.Equals(panel_name);
			if( is_show ){
				UI_Panel_list[i].SetActive( true );
				break;
			}
		}
	}
}
