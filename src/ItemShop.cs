/*
 * Drives a shop panel of four gift packs. init looks up the child widgets, wires click handlers
 * and selects pack 0. A click on a pack only moves the selection, and the buy button starts a
 * payment with a product code chosen by the selected index. Separate addlibao methods grant each
 * pack's contents straight into GameManager counters and persist each change to PlayerPrefs at
 * once. Input is ignored while the task or exit dialogs are up. Update keeps the description label
 * in step with the selection and closes the panel when its scale effect finishes.
 */
using UnityEngine;
using System;


[AddComponentMenu ("MyGame/GameInterface/ItemShop")]
public class ItemShop : MonoBehaviour
{
	public static ItemShop instance;

	public static int   drlibao_st;
	public static int   drlibaobuynum;

	GameObject  libaopage;
	GameObject[] libaobs;

	GameObject[] 	selectk;

  UILabel goldnum;   
  GameObject goldaddb;   

    
  GameObject backb;   
  GameObject buyb;  

  GameObject obj_libao2;  

	int selectIndex;

    

    
  UILabel iteminfo;   

	//  背景
	GameObject[] 	itembgk;


	GameObject[]  libaoSpecials_tag;

  UniversalScale us_itemshop; 
  
  public Transform trans_notice;

	/// <summary>
	/// One description per pack, indexed by selectIndex in Update; its four entries match the four
	/// packs.
	/// </summary>
	static string[]  textinfo = {"福利！20元购2000金币！再送各种强力道具！破坏弹和火焰果让你飞速通关！",
															"心动折扣来袭！20元购买2000金币！再送两个时光机！此包在手，闯关无忧！",
															"挑战低价极限！价值58元的超值道具组合礼包现仅需20元！你还在犹豫什么？",
															"购买即获得无限体力！让你无需再等，想玩就玩"};

	/// <summary>
	/// Four orderings of 1 to 4. init subtracts 1, so GameManager.specialsTagID 5 gives
	/// specialsId[5] = 4 and a result of 3. specialsTagID must stay within 0 to 15.
	/// </summary>
	private  static int[] specialsId = {1,2,3,4,  2,4,3,1,  3,1,4,2,  1,4,2,3};

	/// <summary>
	/// Each setter persists straight away, so the stored value never lags the static field.
	/// </summary>
	public static void set_drlibao_st(int st){
	    drlibao_st           = st;	    
	    PlayerPrefs.SetInt("drlibao_st",drlibao_st);
	}

	public static void add_drlibao_buynum(){
							drlibaobuynum++;	
							PlayerPrefs.SetInt("drlibaobuynum",drlibaobuynum);
	}
	
	// Use this for initialization

	 void Awake(){
				instance = this;
	 }

	
	void Start ()
	{
				
		
	}

	/// <summary>
	/// init must run before the panel takes input, since Update reads iteminfo and the click
	/// handlers use these arrays. Every named child must exist, or .gameObject throws.
	/// </summary>
	public void init(){
		    selectIndex = 0;
				    
        iteminfo = transform.Find("text").GetComponent<UILabel>();

				libaobs = new GameObject[4];
				libaoSpecials_tag = new GameObject[1];
				itembgk = new GameObject[4];
				selectk = new GameObject[4];

				int specials_rand = specialsId[GameManager.specialsTagID] - 1;

		 for(int j=0;j<libaobs.Length;j++){
			    itembgk[j] = transform.Find("bg"+j).gameObject;
				selectk[j] = transform.Find("select"+j).gameObject;
				selectk[j].SetActive(false);
				itembgk[j] = transform.Find("bg"+j).gameObject;
				libaobs[j] = transform.Find("iconb"+j).gameObject;
			}

        libaoSpecials_tag[0] = transform.Find("Specials/Specials0").gameObject;
        //特惠礼包状态栏
        libaoSpecials_tag[0].SetActive(false);
        // The specials tag reflects whether pack slot 8 was bought; addlibao3 also turns it on at
        // purchase time.
        if (GameManager.isBuyed_libao[8])
		 {
            libaoSpecials_tag[0].SetActive(true);
        }
        
        UIEventListener.Get(libaobs[0]).onClick = click_libaobs0;

        UIEventListener.Get(libaobs[1]).onClick = click_libaobs1;

        UIEventListener.Get(libaobs[2]).onClick = click_libaobs2;

        UIEventListener.Get(libaobs[3]).onClick = click_libaobs3;

        buyb=transform.Find("buyb").gameObject;
        UIEventListener.Get(buyb).onClick = click_buyb;

		updateSelect(0);

       obj_libao2= transform.Find("Specials/label2").gameObject;

       GameObject libaoSpecials2 = transform.Find("bg2").gameObject;



    }


	/// <summary>
	/// Clears all four frames before lighting the chosen one, so exactly one is visible; the index
	/// must be 0 to 3.
	/// </summary>
	void updateSelect(int index){
				selectIndex = index;
				for(int i=0;i<selectk.Length;i++){
					selectk[i].SetActive(false);
				}
				selectk[selectIndex].SetActive(true);
	}
	
	public void toShow(){
				us_itemshop = new UniversalScale(transform,1.2f,0,1,1,5);
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}
	

		/// <summary>
		/// Spawns a copy of the trans_notice prefab under this panel's grandparent, resets its
		/// local position and scale, and hands it the label pairs to show.
		/// </summary>
		public void addNotice(string[] type,string[] text,Vector3 outPos){
				Transform nt;
				nt = (Transform)Instantiate(trans_notice);
				nt.parent = transform.parent.parent;
				nt.localPosition = new Vector3(0,0,0);
				nt.localScale = new Vector3(1,1,1);
				Notice ns_c = nt.GetComponent<Notice>();
				ns_c.toNewShow(type,text,outPos);
		}

		/// <summary>
		/// ExitBox.instance is null-checked but Taskinshop.instance is not, so the task dialog must
		/// exist whenever this panel takes input.
		/// </summary>
		bool  isCanClick(){
				if(Taskinshop.instance.isShow()){
						return false;
				}
				if(ExitBox.instance!=null&&
		   		ExitBox.instance.isShow()){
						return false;
				}
				return true;
		}

		public void click_backb(GameObject g) 
		{
				if(!isCanClick()){
						return ;
				}
				us_itemshop.toLeave();
		}
  private void click_goldaddb(GameObject g)
  {
  if(!isCanClick()){
  		return ;
  }
  GameShop.instance.toShow();
  
  }
  /// <summary>
  /// Product codes 005 to 008 follow selectIndex 0 to 3. This method grants nothing itself; pack
  /// contents are added by the addlibao methods.
  /// </summary>
  public void click_buyb(GameObject g)
	{
  	     if(!isCanClick()){
  	     		return ;
  	     }
         switch(selectIndex)
         {
         case 0:
          ScriptForEgame.Instance.pay("005", string.Empty, string.Empty);
             break;

		 case 1:
				 ScriptForEgame.Instance.pay("006", string.Empty, string.Empty);
			 break;

		 case 2:
				 ScriptForEgame.Instance.pay("007", string.Empty, string.Empty);
			 break;

		 case 3:
				 ScriptForEgame.Instance.pay("008", string.Empty, string.Empty);
			 break;

         }
	}
		
		public void addItem(int index){

		}


		/// <summary>
		/// A click on an unselected pack only selects it; a click on the already selected pack does
		/// nothing.
		/// </summary>
		public void addlibao(int index){
				if(index != selectIndex){
						updateSelect(index);
						return;
				}

		}

		public void addlibao0(){

            GameManager.addlibao0();
            // RankSceneManager.instance is null-checked, so the grant still works when no rank
            // scene manager is loaded.
            if (RankSceneManager.instance != null) {
				 RankSceneManager.instance.setWelfarebShow();
                RankSceneManager.instance.setNewLibaobShow(false);
            }

		}


			
		//小礼包  时光机
		public void addlibao1(){

        //金币
        GameManager.addGold(2000);

        GameManager.timeclocknum += 3;
        PlayerPrefs.SetInt("timeclocknum", GameManager.timeclocknum);
				if(RankSceneManager.instance!=null){
						RankSceneManager.instance.setNewLibaobShow(false);
				}
		}

    public void addlibao1_drlihe()
    {

				// Reports one unit toward task 8, whose target in Huodong.huodongMaxRate is 1.
				// This buy therefore completes that task when it is the active one, and is ignored
				// under any other task id.
				Huodong.updateReceiveHuoDong(8,1);

        //金币
        GameManager.addGold(1500);
        GameManager.fuHuoDrugNum += 2;
        PlayerPrefs.SetInt("fuHuoDrugNum", GameManager.fuHuoDrugNum);


        // Purchase flags are stored as bool.ToString text, "True" or "False", under a key that
        // embeds the slot index.
        GameManager.isBuyed_libao[3] = true;
        PlayerPrefs.SetString("isBuyed_libao3", GameManager.isBuyed_libao[3].ToString());

        if (RankSceneManager.instance != null)
        {
            RankSceneManager.instance.setNewLibaobShow(false);
        }
    }

    //超值礼包
    public void addlibao2()
    {
        //四个道具
        GameManager.itemnum_flame += 5;
        PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
        GameManager.itemnum_magic += 6;
        PlayerPrefs.SetInt("itemnum_magic",GameManager.itemnum_magic);
        GameManager.itemnum_lb    += 5;
        PlayerPrefs.SetInt("itemnum_lb", GameManager.itemnum_lb);

		GameManager.timeclocknum += 5;
		PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);

        // Both addlibao2 variants set slot 4, so either one marks the same pack as bought.
        GameManager.isBuyed_libao[4] = true;
        PlayerPrefs.SetString("isBuyed_libao4", GameManager.isBuyed_libao[4].ToString());
				if(RankSceneManager.instance!=null){
						RankSceneManager.instance.setNewLibaobShow(false);
				}
    }

    //超值礼包
    public void addlibao2_drlihe()
    {
        GameManager.itemnum_lb += 3;
        PlayerPrefs.SetInt("itemnum_lb", GameManager.itemnum_lb);

        GameManager.itemnum_flame += 3;
        PlayerPrefs.SetInt("itemnum_flame", GameManager.itemnum_flame);

        GameManager.itemnum_magic += 2;
        PlayerPrefs.SetInt("itemnum_magic", GameManager.itemnum_magic);

		GameManager.timeclocknum += 5;
		PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
	
		GameManager.fuHuoDrugNum += 6;
		PlayerPrefs.SetInt("fuHuoDrugNum",GameManager.fuHuoDrugNum);

        GameManager.isBuyed_libao[4] = true;
        PlayerPrefs.SetString("isBuyed_libao4", GameManager.isBuyed_libao[4].ToString());

        if (RankSceneManager.instance != null)
        {
            RankSceneManager.instance.setNewLibaobShow(false);
        }
    }

	//体力
	public void addlibao3(){

            // A one-time purchase: once slot 8 is set, later calls grant nothing and
            // click_libaobs3 refuses to select the pack.
            if (!GameManager.isBuyed_libao[8])
            {
                GameManager.isBuyed_libao[8] = true;
				PlayerPrefs.SetString("isBuyed_libao8",GameManager.isBuyed_libao[8].ToString());
				libaoSpecials_tag[0].SetActive(true);
					
								GameReady.instance.setxuyao_tili();
            }
		}

		/// <summary>
		/// Matches the item name exactly, adds num to the matching GameManager counter and saves it
		/// under its own key. An unknown name changes nothing but is still returned as given.
		/// </summary>
		string addItem(string type,int num){
				if(type.CompareTo("铁球")==0){
						GameManager.itemnum_lb += num;
				    PlayerPrefs.SetInt("itemnum_lb",GameManager.itemnum_lb);
				}else if(type.CompareTo("火焰果")==0){
						GameManager.itemnum_flame += num;
				    PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
				}else if(type.CompareTo("葡萄")==0){
						GameManager.itemnum_magic += num;
				    PlayerPrefs.SetInt("itemnum_magic",GameManager.itemnum_magic);
				}else if(type.CompareTo("时钟")==0){
						GameManager.timeclocknum += num;
				    PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
				}else if(type.CompareTo("瞄准线")==0){
						GameManager.itemnum_line += num;
				    PlayerPrefs.SetInt("itemnum_line",GameManager.itemnum_line);
				}else if(type.CompareTo("步数")==0){
						GameManager.itemnum_step += num;
				    PlayerPrefs.SetInt("itemnum_step",GameManager.itemnum_step);
				}else if(type.CompareTo("体力")==0){
						GameManager.itemnum_tili += num;
				    PlayerPrefs.SetInt("itemnum_tili",GameManager.itemnum_tili);
				}else if(type.CompareTo("时间")==0){
						GameManager.itemnum_time += num;
				    PlayerPrefs.SetInt("itemnum_time",GameManager.itemnum_time);
				}else if(type.CompareTo("百搭球")==0){
						GameManager.itemnum_wild += num;
				    PlayerPrefs.SetInt("itemnum_wild",GameManager.itemnum_wild);
				}else if(type.CompareTo("清屏")==0){
						GameManager.itemnum_clean += num;
				    PlayerPrefs.SetInt("itemnum_clean",GameManager.itemnum_clean);
				}else if(type.CompareTo("复活药")==0){
						GameManager.fuHuoDrugNum += num;
				    PlayerPrefs.SetInt("fuHuoDrugNum",GameManager.fuHuoDrugNum);
				}
				return type;
		}

		/// <summary>
		/// Maps a roll to one item over bands of different widths totalling 1160. Below 100 gives
		/// the first item, 100 to 249 the second, and so on up to 1150 to 1159 for the last; a roll
		/// of 400 lands in the 380 to 509 band. Rolls of 1160 or more add nothing and return an
		/// empty string, and negative rolls fall in the first band.
		/// </summary>
		string addRandItems(int rand){
				if(rand<100){
						return addItem("瞄准线",1);
				}else if(rand>=100&&rand<250){
						return addItem("步数",1);
				}else if(rand>=250&&rand<330){
						return addItem("百搭球",1);
				}else if(rand>=330&&rand<380){
						return addItem("清屏",1);
				}else if(rand>=380&&rand<510){
						return addItem("时间",1);
				}else if(rand>=510&&rand<660){
						return addItem("体力",1);
				}else if(rand>=660&&rand<800){
						return addItem("火焰果",1);
				}else if(rand>=800&&rand<850){
						return addItem("铁球",1);
				}else if(rand>=850&&rand<950){
						return addItem("葡萄",1);
				}else if(rand>=950&&rand<1150){
						return addItem("时钟",1);
				}else if(rand>=1150&&rand<1160){
						return addItem("复活药",1);
				}
				return string.Empty;
		}

		void click_libaobs0(GameObject g){
				if(!isCanClick()){
						return ;
				}
				addlibao(0);
		}

		void click_libaobs1(GameObject g){
			  if(!isCanClick()){
						return ;
				}
				addlibao(1);
		}		

		void click_libaobs2(GameObject g){
		print("---11111--------:click_libaobs2");
				if(!isCanClick()){
						return ;
				}
		print("----22222-------:click_libaobs2");
				addlibao(2);
		}

		void click_libaobs3(GameObject g){
				if(!isCanClick()){
						return ;
				}
			  if(!GameManager.isBuyed_libao[8]){
						addlibao(3);
				}
		}


	void Update(){
        // Refreshed every frame from selectIndex, so any change of selection shows at once.
        iteminfo.text = textinfo[selectIndex];
				if(us_itemshop!=null){
						us_itemshop.upDateScale();
						// Deactivating the object ends these Update calls, so the panel stays idle
						// until it is re-enabled.
						if(us_itemshop.isLeaveOver()){
								gameObject.SetActive(false);
						}
				}

				// Escape starts the leave effect through us_itemshop, which only toShow sets.
				if(Input.GetKeyDown(KeyCode.Escape)){
						if(!isCanClick()){
								return ;
						}
						us_itemshop.toLeave();
				}else if(Input.GetKeyUp(KeyCode.LeftArrow)){
						// The arrow keys wrap the selection within 0 to 2, so keyboard moves cycle
						// only the first three packs.
						selectIndex--;
						if(selectIndex<0){
							selectIndex = 2;
						}
						updateSelect(selectIndex);
				}else if(Input.GetKeyUp(KeyCode.RightArrow)){
						selectIndex++;
						if(selectIndex>2){
							selectIndex = 0;
						}
						updateSelect(selectIndex);
				}

	}
}
