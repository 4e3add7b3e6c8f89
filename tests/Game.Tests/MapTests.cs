using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The level map (newSelecthurdles) and its panels: energy, sign-in, items, upgrades, shop, book, stars.
public class MapTests : Engine
{
	const string UI = "UI Root (2D)/Camera/Anchor/";

	// A start of a player who has seen every tutorial: the menu, then its start button to the map.
	internal static void StartToTheMap()
	{
		for (int i = 0; i < GameManager.teachingMark.Length; i++) PlayerPrefs.SetString("teachingMark" + i, "True");
		Load("animationscripts");
		GameObject.Find(UI + "rankgamemodeb").SendMessage("OnClick");
		PlayerLoop.Run(2);
		Assert.Equal("newSelecthurdles", Application.loadedLevelName);
	}

	static double Now() => (DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds;
	static string Label(string path) => GameObject.Find(UI + path).GetComponent<UILabel>().text;
	static void Click(Transform button) => button.gameObject.SendMessage("OnClick");

	// The current level's ready panel, opened as the panels that close over it reopen it, once it has slid in.
	internal static Transform ShowGameReady()
	{
		RankSceneManager.instance.toShowLastGameReady();
		PlayerLoop.Run(1.5f);
		return GameReady.instance.transform;
	}

	[Fact]
	public void EnteringALevelSpendsOneEnergyAndStartsItsRefillClock()
	{
		StartToTheMap();
		Assert.Equal("5/5", Label("Panel2/tilinum"));

		Click(ShowGameReady().Find("yesb"));
		PlayerLoop.Run(3);
		Assert.StartsWith("gamescene", Application.loadedLevelName);
		Assert.Equal(4, GameManager.strength);
		Assert.Equal(4, PlayerPrefs.GetInt("strength"));
		// the point spent comes back half an hour from now
		Assert.InRange(double.Parse(PlayerPrefs.GetString("tilimills")) - Now(), 29 * 60000, 30 * 60000);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ATouchOnTheNewestLevelOpensItsReadyScreenAndOneOnALockedLevelNothing()
	{
		for (int i = 0; i < 2; i++) PlayerPrefs.SetString("isRanked" + i, "True");
		StartToTheMap();
		Touch(GameObject.Find("rankscene0(Clone)/RankButton3").transform.position);
		PlayerLoop.Run(1.5f);
		Assert.False(GameReady.instance.isShow());
		Touch(GameObject.Find("rankscene0(Clone)/RankButton2").transform.position);
		PlayerLoop.Run(1.5f);
		Assert.True(GameReady.instance.isShow());
		Assert.Equal("3", Label("gameready/RankID/rank"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void EnergyComesBackOnePointEveryHalfHourUpToFive()
	{
		// the energy ran out 65 minutes ago: two points are back, the third comes in 25 minutes
		PlayerPrefs.SetInt("strength", 0);
		PlayerPrefs.SetString("tilimills", (Now() + 85 * 60000).ToString());
		StartToTheMap();
		Assert.Equal(2, GameManager.strength);
		Assert.Equal("2/5", Label("Panel2/tilinum"));
		Assert.StartsWith("24:", Label("Panel2/tilitime"));

		// a day later it is full, and no more
		NewStart();
		PlayerPrefs.SetString("tilimills", (Now() - 24 * 3600000).ToString());
		StartToTheMap();
		Assert.Equal("5/5", Label("Panel2/tilinum"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void WithoutEnergyALevelDoesNotStartUntilEnergyIsBoughtWithGold()
	{
		PlayerPrefs.SetInt("strength", 0);
		PlayerPrefs.SetString("tilimills", (Now() + 150 * 60000).ToString());
		PlayerPrefs.SetInt("gold", 500);
		StartToTheMap();
		Assert.False(GameManager.downStrength());

		// the start is refused and the unlimited energy pack is offered; closing the offer shows the
		// refill for 600 gold: 500 is not enough
		Transform ready = ShowGameReady();
		Transform shop = Taskinshop.instance.transform;
		void StartAndCloseTheOffer()
		{
			Click(ready.Find("yesb"));
			PlayerLoop.Run(0.5f);
			Transform offer = MyNGUI.Instance.UIParent.transform.Find("wuxiantililibao(Clone)");
			Assert.Single(offer.GetComponents<TuisongLibao>());
			Click(offer.Find("closeb"));
			PlayerLoop.Run(1.5f);
			Assert.True(offer == null);
		}
		StartAndCloseTheOffer();
		Assert.Equal("newSelecthurdles", Application.loadedLevelName);
		Assert.True(GameReady.instance.isShow());
		Click(shop.Find("tili/yesb"));
		PlayerLoop.Run(1.5f);
		Assert.Equal(0, GameManager.strength);
		Assert.Equal(500, GameManager.gold);

		GameManager.addGold(200);
		StartAndCloseTheOffer();
		Click(shop.Find("tili/yesb"));
		PlayerLoop.Run(1.5f);
		Assert.Equal(5, PlayerPrefs.GetInt("strength"));
		Assert.Equal(100, PlayerPrefs.GetInt("gold"));

		Click(ready.Find("yesb"));
		PlayerLoop.Run(3);
		Assert.StartsWith("gamescene", Application.loadedLevelName);
		Assert.Equal(4, GameManager.strength);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void TheLeaderboardButtonOpensTheFriendsListAndItsTabTheWorldList()
	{
		StartToTheMap();
		Click(GameObject.Find(UI + "Panel2/buttons/paihangbang").transform);
		PlayerLoop.Run(0.5f);
		Assert.True(paihangbang.instance.isShow());
		// 15 rows, numbered, with the scores going down
		Transform friends = paihangbang.instance.haoyou_paihang.transform.GetChild(0);
		Assert.Equal(15, friends.childCount);
		Assert.Equal("15", friends.GetChild(14).Find("num").GetComponent<UILabel>().text);
		Assert.True(int.Parse(friends.GetChild(0).Find("score").GetComponent<UILabel>().text) > int.Parse(friends.GetChild(14).Find("score").GetComponent<UILabel>().text));

		Click(paihangbang.instance.transform.Find("quanbu"));
		PlayerLoop.Run(0.5f);
		Assert.False(paihangbang.instance.haoyou_paihang.activeSelf);
		Assert.Equal(15, paihangbang.instance.shijie_paihang.transform.GetChild(0).childCount);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void SigningInGivesTheDaysRewardOnceADay()
	{
		StartToTheMap();
		Click(GameObject.Find(UI + "Panel2/buttons/Registrationb").transform);
		PlayerLoop.Run(1.5f);
		Transform receive = Registration.instance.transform.Find("receiveb");
		Assert.True(receive.gameObject.activeSelf);
		Click(receive);
		PlayerLoop.Run(3);
		Assert.False(Registration.instance.isShow());
		Assert.Equal(200, GameManager.gold);

		// the same day, a new start offers no second reward
		NewStart();
		StartToTheMap();
		Click(GameObject.Find(UI + "Panel2/buttons/Registrationb").transform);
		PlayerLoop.Run(1.5f);
		Assert.False(Registration.instance.transform.Find("receiveb").gameObject.activeSelf);

		// the next day (when the events open first, in 3 s) gives the second day's reward
		NewStart();
		PlayerPrefs.SetString("lasttimes", (GameManager.getNowDays() - 1).ToString());
		StartToTheMap();
		PlayerLoop.Run(3);
		Click(GameObject.Find(UI + "Panel2/buttons/Registrationb").transform);
		PlayerLoop.Run(1.5f);
		Click(Registration.instance.transform.Find("receiveb"));
		PlayerLoop.Run(3);
		Assert.Equal(600, PlayerPrefs.GetInt("gold"));
		Assert.Equal(2, PlayerPrefs.GetInt("qdday"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void ItemsBeforeALevelCostGoldUnlessOwnedAndAreRefusedBeyondTheGold()
	{
		PlayerPrefs.SetInt("gold", 150);
		PlayerPrefs.SetInt("itemnum_step", 1);
		StartToTheMap();
		Transform ready = ShowGameReady();
		GameReadyItem[] items = ready.GetComponentsInChildren<GameReadyItem>();
		Camera ui = GameObject.Find("UI Root (2D)/Camera").GetComponent<Camera>();
		Touch(items[0].transform.position, ui);   // the aiming line, 100 gold
		Touch(items[2].transform.position, ui);   // the wild jellies: 200 gold in all is too much, a pack is offered
		Touch(items[1].transform.position, ui);   // the extra steps, owned: free
		Assert.True(items[0].isSelect() && items[1].isSelect());
		Assert.False(items[2].isSelect());
		Assert.Equal("jingxilibao", TuisongLibao.libao);

		Click(ready.Find("yesb"));
		PlayerLoop.Run(3);
		Assert.StartsWith("gamescene", Application.loadedLevelName);
		Assert.Equal(50, PlayerPrefs.GetInt("gold"));
		Assert.Equal(0, PlayerPrefs.GetInt("itemnum_step"));
		// the gold spent moves the achievement that counts it
		Assert.Equal(100, Achievement2.achiInfos.Single(g => g.type == (int)Achievement2Type.cost).curNum);
		// the level has the aiming line and no wild jellies
		Assert.True(MagicTrackball.isShow);
		Assert.Equal(0, JellysData.instance.FreeWildJellyNum);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void UpgradingAnItemTakesItsPriceAndIsRefusedWithoutEnoughGold()
	{
		// the upgrades are open
		PlayerPrefs.SetInt("openFunctionSt2", 2);
		PlayerPrefs.SetString("isShowedNewFunction2", "True");
		PlayerPrefs.SetInt("gold", 250);
		StartToTheMap();
		Click(GameObject.Find(UI + "Panel2/buttons/itemupb").transform);
		PlayerLoop.Run(1.5f);
		Transform up = Itemup.instance.transform;

		Click(up.Find("itemupb0"));
		PlayerLoop.Run(0.1f);
		Assert.Equal("2", up.Find("itemlvnum0").GetComponent<UILabel>().text);
		Assert.Equal(150, GameManager.gold);
		Assert.Equal(1, Achievement2.achiInfos.Single(g => g.type == 29).curNum);
		// all the way up costs 8 levels at 80%: 640
		Click(up.Find("itemupallb0"));
		PlayerLoop.Run(0.1f);
		Assert.Equal(1, GameManager.itemuprate[0]);
		Assert.Equal(150, GameManager.gold);

		// a new start keeps the level and what it cost
		NewStart();
		StartToTheMap();
		Assert.Equal(1, GameManager.itemuprate[0]);
		Assert.Equal(150, GameManager.gold);
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void AShopPurchaseGoesToPaymentAndGrantsNothing()
	{
		StartToTheMap();
		Click(GameObject.Find(UI + "Panel2/buttons/itemshopb").transform);
		PlayerLoop.Run(1.5f);
		Transform shop = GameShop.instance.transform;
		Click(shop.Find("goldshop/addgoldb3"));   // 2500 gold
		Assert.Equal("003", ScriptForEgame.payCode);

		Click(shop.Find("libaobuyb"));
		Click(ItemShop.instance.transform.Find("iconb3"));   // the unlimited energy pack
		Click(ItemShop.instance.transform.Find("buyb"));
		Assert.Equal("008", ScriptForEgame.payCode);
		PlayerLoop.Run(1);

		Assert.Equal(0, GameManager.gold);
		Assert.False(GameManager.isBuyed_libao[8]);
		Assert.False(PlayerPrefs.HasKey("gold"));
		Assert.False(PlayerPrefs.HasKey("isBuyed_libao8"));
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void TheBookButtonOpensTheBookAtTheTopicOfTheComingLevels()
	{
		// three levels done: the book button shows, for the topics opened by level 9
		for (int i = 0; i < 3; i++) PlayerPrefs.SetString("isRanked" + i, "True");
		PlayerPrefs.SetString("isShowedNewFunction1", "True");
		StartToTheMap();
		Click(GameObject.Find(UI + "Panel2/buttons/bookb").transform);
		// an arrow key while the book flies in does nothing
		Input.PressKey(KeyCode.LeftArrow);
		PlayerLoop.Run(3);

		// label_s: the fourth kind (元素), its third topic
		Transform book = TeachingBook.instance.transform;
		Assert.True(TeachingBook.instance.isShow());
		Assert.Equal("闪电豆", book.Find("title").GetComponent<UILabel>().text);
		Assert.True(GameObject.Find(UI + "bookuiPreview").transform.Find("page3_2").gameObject.activeSelf);
		Assert.True(book.Find("close").gameObject.activeSelf);

		// a touch on the first kind's tab selects it, one on the close closes the book
		BookLabel_b[] tabs = book.GetComponentsInChildren<BookLabel_b>();
		Touch(tabs.First(b => b.type == 0).transform.position);
		PlayerLoop.Run(1);
		Assert.True(tabs.First(b => b.type == 0).isSelected());
		Assert.False(tabs.First(b => b.type == 3).isSelected());
		// the down arrow then goes to that kind's next topic
		Input.PressKey(KeyCode.DownArrow);
		PlayerLoop.Run(1);
		Assert.Equal("远程弹射", book.Find("title").GetComponent<UILabel>().text);
		Touch(book.Find("close").position);
		PlayerLoop.Run(3);
		Assert.False(TeachingBook.instance.isShow());
		Assert.Equal(0, Debug.exceptionCount);
	}

	[Fact]
	public void TheStarsPanelCountsTheStarsAndKeepsTheChoiceOfAnOpenItem()
	{
		PlayerPrefs.SetInt("rankStarNum0", 3);
		PlayerPrefs.SetInt("rankStarNum1", 2);
		PlayerPrefs.SetInt("lastStarsNum", 5);
		PlayerPrefs.SetString("isRankStarItemOpen0", "True");
		StartToTheMap();
		Click(GameObject.Find(UI + "Panel2/buttons/starsb").transform);
		PlayerLoop.Run(1.5f);
		Transform panel = StarsFunction.instance.transform.Find("panel");
		Assert.Equal("5", panel.Find("text").GetComponent<UILabel>().text);
		Assert.Equal("15", panel.Find("text_last").GetComponent<UILabel>().text);

		// a locked item is not taken, an open one is and is kept
		Click(panel.Find("icon1"));
		Assert.False(panel.Find("selected1").gameObject.activeSelf);
		Click(panel.Find("icon0"));
		Assert.True(panel.Find("selected0").gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("starsFunctionSelectIndex"));

		Click(panel.Find("yesb"));
		PlayerLoop.Run(1.5f);
		Assert.False(StarsFunction.instance.isShow());
		Assert.Equal(0, Debug.exceptionCount);
	}
}

