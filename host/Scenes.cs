// The scene table: for each scene name that the code loads, the project's scripts that the scene holds,
// each on the object path by which the code looks it up, and the table data that the scene would set
// and a job needs, in its plainest form. Everything else (art, layout) is not here: the stand-in hands
// out blank placeholders for it.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	const string UI = "UI Root (2D)/Camera/Anchor/";

	public static void Register()
	{
		// The purchase tip that the payment flow shows: a prefab of its own (MyNGUI's goumaitishiG), with
		// one tip per tip id, 1 to 10.
		GameObject tip = (GameObject)Resources.Load("MYUI/goumaitishi");
		tip.GetComponent<goumaitishi>().tishi = Enumerable.Range(1, 10).Select(i => tip.transform.Find("tishi" + i).gameObject).ToArray();
		((GameObject)Resources.Load("MYUI/MyNGUI")).GetComponent<MyNGUI>().goumaitishiG = tip;
		Offers();
		// The main menu is the first scene; the level map's "mainmenu" button loads it as
		// "animationscripts", the older shop code as "mainmenu".
		PlayerLoop.Scenes.Add(("animationscripts", MainMenu));
		PlayerLoop.Scenes.Add(("mainmenu", MainMenu));
		PlayerLoop.Scenes.Add(("newSelecthurdles", LevelMap));
		// The jump mini-game; its own scene switcher (MySceneControl, never called) names its menu and
		// game "MenuScene" and "GameScene": both are panels of this one scene (UIManager).
		PlayerLoop.Scenes.Add(("jumpBox", JumpBox));
		PlayerLoop.Scenes.Add(("MenuScene", JumpBox));
		PlayerLoop.Scenes.Add(("GameScene", JumpBox));
		// The levels: one scene per landscape, the same scripts in each (the factory adds its conveyor belt).
		PlayerLoop.Scenes.Add(("gamescene", () => Level(Sence.SenceType.Jungle)));
		PlayerLoop.Scenes.Add(("gamescene_ice", () => Level(Sence.SenceType.Snow)));
		PlayerLoop.Scenes.Add(("gamescene_hauntedhouse", () => Level(Sence.SenceType.HauntedHouse)));
		PlayerLoop.Scenes.Add(("gamescene_factory", () => Level(Sence.SenceType.Factory)));
		PlayerLoop.Scenes.Add(("gamescene_rainbow", () => Level(Sence.SenceType.Rainbow)));
	}

	// MyNGUI's offer pop-ups, each a prefab of its own holding TuisongLibao: its buy button sends the
	// offer's payment, its close button `guanbi`, wired by name (UIButtonMessage) as the scene does.
	static void Offers()
	{
		MyNGUI ngui = ((GameObject)Resources.Load("MYUI/MyNGUI")).GetComponent<MyNGUI>();
		ngui.chaozhilibao = Offer("chaozhilibao", "chaozhilibao");
		ngui.chaozhilibao_kengdie = Offer("chaozhilibao_kengdie", "chaozhilibao");
		ngui.youhuilibao = Offer("youhuilibao", "youhuilibao");
		ngui.youhuilibao_kengdie = Offer("youhuilibao_kengdie", "youhuilibao");
		ngui.jingxilibao = Offer("jingxilibao", "jingxilibao");
		ngui.jingxilibao_kengdie = Offer("jingxilibao_kengdie", "jingxilibao");
		ngui.wuxiantililibao = Offer("wuxiantililibao", "wuxiantililibao");
		ngui.wuxiantililibao_kengdie = Offer("wuxiantililibao_kengdie", "wuxiantililibao");
		ngui.xinshoulibao = Offer("xinshoulibao", "xinshoulibao");
		ngui.yifenqian = Offer("yifenqian", "yifenqianlibao");
	}

	static GameObject Offer(string name, string buy)
	{
		GameObject offer = (GameObject)Resources.Load("MYUI/" + name);
		offer.AddComponent<TuisongLibao>();
		foreach ((string button, string function) in new[] { ("buyb", buy), ("closeb", "guanbi") })
		{
			UIButtonMessage m = offer.transform.Find(button).gameObject.AddComponent<UIButtonMessage>();
			m.target = offer;
			m.functionName = function;
		}
		return offer;
	}

	static GameObject Place(string path, params Type[] scripts) => PlayerLoop.Place(path, scripts);
	static T Put<T>(string path) where T : Component => PlayerLoop.Place(path, typeof(T)).GetComponent<T>();

	// A blank prefab (as Resources.Load gives it) holding the given scripts.
	static Transform Prefab(string name, params Type[] scripts)
	{
		GameObject go = (GameObject)Resources.Load("Prefabs/" + name);
		foreach (Type t in scripts) if (!go.GetComponents<Component>().Any(t.IsInstanceOfType)) go.AddComponent(t);
		return go.transform;
	}

	// An object that a touch picks by its tag, through a sphere collider of the given radius.
	static Transform Touchable(Transform t, string tag, float radius)
	{
		t.tag = tag;
		t.gameObject.AddComponent<SphereCollider>().radius = radius;
		return t;
	}

	// A prefab that this scene holds: a plain object under an inactive holder, with just the given
	// scripts and the children placed under it (their clones find no other child).
	static GameObject holder;
	static Transform Closed(string name, params Type[] scripts)
	{
		if (holder == null)
		{
			holder = new GameObject("prefabs");
			holder.SetActive(false);
		}
		GameObject go = new GameObject(name, scripts);
		go.transform.parent = holder.transform;
		return go.transform;
	}

	// What every scene has: the loading screen, the tutorial with its texts, the exit box, the phone
	// bridge with its payment callbacks, and the background clock (energy, daily events).
	static void Common()
	{
		Place(UI + "loading", typeof(Loading));
		Place(UI + "newTeaching", typeof(newTeaching));
		Place(UI + "teachingtext", typeof(teachingtext));
		Place(UI + "exitbox", typeof(ExitBox));
		Place("Android_Interface", typeof(Android_Interface), typeof(Callback));
		Place("Houtaijianting", typeof(Houtaijianting));
	}

	// The panels that both the map and the levels hold: the shop with its gift packs, the energy and
	// item shop, the teaching book and the item upgrades.
	static void Shops()
	{
		Place(UI + "gameshop", typeof(GameShop));
		Place(UI + "gameshop/libao", typeof(ItemShop));
		Place(UI + "taskinshop", typeof(Taskinshop));
		// The teaching book flies before the main camera to open; a touch picks its tabs, page turns and
		// close by their tags.
		TeachingBook book = Put<TeachingBook>(UI + "bookui");
		book.trans_label_b = Touchable(Prefab("label_b", typeof(BookLabel_b)), "book_b_label", 0.3f);
		book.trans_label_s = Touchable(Prefab("label_s", typeof(BookLabel_s)), "book_s_label", 0.2f);
		Touchable(book.transform.Find("next"), "book_s_nextpage", 0.2f).localPosition = new Vector3(-1.75f, 0.41f, 1.5f);
		Touchable(book.transform.Find("previous"), "book_s_previous", 0.2f).localPosition = new Vector3(-1.75f, 0.41f, -2.1f);
		Touchable(book.transform.Find("close"), "book_close", 0.2f).localPosition = new Vector3(1.7f, 0.44f, -2);
		ItemUpgrades();
	}

	// The four items that Itemup raises: ten levels each, with a text per level and the price of a level
	// (the scene's texts and prices are not known: plain ones, a flat 100).
	static void ItemUpgrades() =>
		Put<Itemup>(UI + "itemup").infos = Enumerable.Range(0, 4).Select(i => new Itemup.upinfo { info = Enumerable.Range(1, 10).Select(l => "Lv" + l).ToArray(), info_ = "", gold = 100 }).ToArray();

	// The level data, with its tables of names: jelly kinds and landscapes by their names in the level files.
	static void LevelData()
	{
		RankData rd = Put<RankData>("RankData");
		rd.JellyTypes = Enum.GetValues<Jelly.TYPE_ID>().Select(t => new RankData.JellyType { jellyType = t, jellyname = t.ToString() }).ToArray();
		rd.getSceneTypes = Enum.GetValues<Sence.SenceType>().Select(t => new RankData.getSceneType { type = t, name = t.ToString() }).ToArray();
	}

	// The animated story (Resources/GameAnimation): one actor prefab per actor type.
	static void Story()
	{
		Put<Animationscripts>("Animationscripts").allAniObj = Enum.GetValues<Animationscripts.AOTYPE>().Select(t =>
		{
			Transform p = Prefab("ani_" + t, typeof(AnimatedObjects));
			p.GetComponent<AnimatedObjects>().type = t;
			return new Animationscripts.AniObjs { trans = p, type = t };
		}).ToArray();
	}

	static void MainMenu()
	{
		Common();
		LevelData();
		Story();
		Place(UI + "mainmenu", typeof(Mainmenu));
		Place("tuisongManager", typeof(tuisongManager));
		Place(UI + "rankgamemodeb");
		Place(UI + "gameset", typeof(GameSet));
		Place(UI + "customerservice", typeof(CustomerService));
		Place(UI + "about", typeof(About));
		Place("Main Camera", typeof(Camera), typeof(Camera_AniStart)).tag = "MainCamera";
		Put<SceneMainMenu>("SceneMainMenu").trans_scene = new[] { Prefab("scene0", typeof(MatAlpha)), Prefab("scene1", typeof(MatAlpha)), Prefab("scene2", typeof(MatAlpha)) };
	}

	// A point on the rim of a map piece (its radius 9.14 as RankSceneManager's originalPoint), the
	// given degrees round from the piece's start.
	static Vector3 Rim(float x, float degrees) => new Vector3(x, 9.14f * Mathf.Sin(degrees * Mathf.Deg2Rad), -9.14f * Mathf.Cos(degrees * Mathf.Deg2Rad));

	static void LevelMap()
	{
		// Camera.main, through which a touch picks a level button: it faces the wheel's rim where the
		// chosen level comes to rest (35 degrees round) and the teaching book's place before it. It is
		// the scene's first object, the one that GameObject.Find("Main Camera") finds.
		GameObject camera = Place("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 7.5f, -28);
		Common();
		LevelData();
		Story();
		RankSceneManager rsm = Put<RankSceneManager>("RankSceneManager");
		// The map wheel: 26 pieces of 5 level buttons each, the 26*5 levels of GameManager's tables,
		// 9 degrees apart on the rim (a piece turns 45); a master level's button on piece 1 (rankM1 is
		// the one master level), gift boxes on the first 17 pieces (the map has 16 levels that open one,
		// plus the first). Each is touched through its collider; the boss levels' buttons run their
		// animation.
		rsm.trans_rs = Enumerable.Range(0, 26).Select(i =>
		{
			Transform rs = Closed("rankscene" + i, typeof(RankScene));
			rs.GetComponent<RankScene>().id = i;
			rs.GetComponent<RankScene>().buttonNum = 5;
			for (int j = 0; j < (i == 1 ? 6 : 5); j++)
			{
				GameObject rb = Place("prefabs/rankscene" + i + "/" + (j < 5 ? "RankButton" + j : "RankButton_m"), typeof(Rankbutton), typeof(SphereCollider));
				rb.GetComponent<Rankbutton>().stTexture = new[] { Resources.Load<Texture>("rank_open"), Resources.Load<Texture>("rank_locked") };
				rb.tag = "rankbutton";
				rb.transform.localPosition = j < 5 ? Rim(0, 4 + 9 * j) : Rim(2, 17.5f);
				if (j < 5 && GameManager.bossrankid.Contains(i * 5 + j)) rb.AddComponent<Rs_BossRbAni>().rankid = i * 5 + j;
			}
			if (i < 17) Place("prefabs/rankscene" + i + "/libaob", typeof(SphereCollider)).transform.localPosition = Rim(2, 40);
			return rs;
		}).ToArray();
		rsm.line = new[] { Prefab("line_ranked"), Prefab("line_open") };
		// The achievement panel that the map's achb opens.
		rsm.trans_ach = Prefab("achievement", typeof(Achievement2));
		// its two lists, which it finds by name, go with it when it closes
		foreach (string grid in new[] { "UIGrid", "UIGrid2" }) rsm.trans_ach.Find(grid).gameObject.AddComponent<UIGrid>();
		Place(UI + "Panel2", typeof(Stv_buttonSelect));
		Place(UI + "Panel2/buttons/itemshopb", typeof(ShopbAni));
		Place(UI + "Panel2/buttons/bookb", typeof(BookbAni));
		Place(UI + "Panel2/buttons/starsb", typeof(StarsbAni));
		Place(UI + "Panel2/buttons/huodong", typeof(HuodongAni));
		Place("FlyInScene/flyer", typeof(AroundMove));
		Place(UI + "huodong", typeof(Huodong));
		Shops();
		Place(UI + "ranklockui", typeof(RankLockUi));
		Place(UI + "winpushui", typeof(WinPushUi));
		// The six items offered before a level (ids 0-5: GameManager's itemnum_line, _step, _wild, _clean,
		// _tili, _time): icon name, title and price (the scene's prices are not known: a flat 100).
		GameReady gr = Put<GameReady>(UI + "gameready");
		gr.icontypes = gr.itemtitles = new[] { "line", "step", "wild", "clean", "tili", "time" };
		gr.gold = new[] { 100, 100, 100, 100, 100, 100 };
		// An item's bar is picked by a touch through the UI camera, NGUI's: a pixel a unit, its near
		// plane behind the flat UI.
		gr.trans_readyItems = Prefab("readyitem", typeof(GameReadyItem), typeof(BoxCollider));
		gr.trans_readyItems.tag = "GameReadyItem";
		gr.trans_readyItems.GetComponent<BoxCollider>().size = new Vector3(120, 120, 1);
		Camera ui = Put<Camera>("UI Root (2D)/Camera");
		ui.orthographicSize = 360;
		ui.nearClipPlane = -10;
		Place(UI + "starsfunction", typeof(StarsFunction));
		Place(UI + "starsfunctiontips", typeof(StarsFunctionTips));
		Place(UI + "registration", typeof(Registration));
		Place(UI + "starpushui", typeof(StarPushUi));
		Place(UI + "collectstars", typeof(CollectStars));
		Place(UI + "fastmodelockinfo", typeof(FastModeLockInfo));
		Place(UI + "huodonglockinfo", typeof(huodongLockInfo));
		Place(UI + "jueseinfo", typeof(jueseInfo));
		Place(UI + "paihangbang", typeof(paihangbang));
		Place(UI + "libao_ad", typeof(LiBao_AD));
		Place(UI + "meirirenwu", typeof(meirirenwu));
		// The player's nickname (UserInfo's name): an input whose label the word filter reads.
		UIInput nick = Put<UIInput>(UI + "userinfo/user_name");
		nick.gameObject.AddComponent<user_name>();
		nick.label = nick.transform.Find("UILabel").GetComponent<UILabel>();
		nick.functionName = "OnInputOk";
		// The leaderboard's two lists, each with the panel that its rows go under.
		Place(UI + "paihangbang/haoyou_paihang/panel");
		Place(UI + "paihangbang/shijie_paihang/panel");
	}

	static void Level(Sence.SenceType landscape)
	{
		// The camera behind the gun, looking down on the board, with the teaching book's place before it;
		// the scene's first object, the one that GameObject.Find("Main Camera") finds.
		GameObject camera = Place("Main Camera", typeof(Camera), typeof(MainCamera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 10.4f, 7.9f);
		camera.transform.eulerAngles = new Vector3(52, 180, 0);
		Common();
		LevelData();
		GameManager gm = Put<GameManager>("GameManager");
		// A touch aims and fires through the ground (layer 8), its top on the board's plane, and swaps the
		// bubble through the gun (layer 9): triggers, which nothing rests on.
		GameObject ground = Place("Ground", typeof(BoxCollider));
		ground.layer = 8;
		ground.GetComponent<BoxCollider>().isTrigger = true;
		ground.transform.localScale = new Vector3(40, 0.1f, 40);
		ground.transform.position = new Vector3(0, -0.05f, 0);
		gm.m_goundLayer = 1 << 8;
		gm.m_gunTurnLayer = 1 << 9;
		// The shot's tail for each kind of jelly.
		gm.shootjtailings = Enum.GetValues<Jelly.TYPE_ID>().Select(t => new GameManager.ShootJTailing { shootJtype = t, shootJPre = Prefab("tail_" + t) }).ToArray();
		JellysData jd = Put<JellysData>("JellysData");
		// One prefab per kind of jelly, one burst per dye colour, one star picture per star count. A jelly's
		// collider is as big as a landed shot's (GameManager.UpdateShootJelly) and bounces off the walls.
		PhysicMaterial bouncy = new PhysicMaterial { bounciness = 1 };
		jd.m_allJelly = Enum.GetValues<Jelly.TYPE_ID>().Select(t =>
		{
			Transform p = Prefab(t.ToString(), typeof(Jelly), typeof(SphereCollider), typeof(Rigidbody));
			p.GetComponent<Jelly>().m_type = t;
			p.GetComponent<SphereCollider>().radius = 0.34f;
			p.GetComponent<SphereCollider>().material = bouncy;
			p.tag = "jelly";
			return new JellysData.JellysTable { m_jellyType = t, jellyPrefab = p, name = t.ToString() };
		}).ToArray();
		jd.m_DyeingTables = Enum.GetValues<Jelly.TYPE_ID>().Where(t => t.ToString().StartsWith("Dyeing_")).Select(t => new JellysData.DyeingTable { dyeingType = t, transDyeing = Prefab("dyeingboom_" + t) }).ToArray();
		jd.starTextures = Enumerable.Range(0, 4).Select(n => new JellysData.StarTexture { num = n, texture = new Texture2D(0, 0) }).ToArray();
		// The board's layout that the scene sets: a hexagonal pitch of 0.7 across the rows (0.6
		// between them, the code's default), the lose line below the tenth row, the gun under the board.
		jd.h_interval = 0.7f;
		jd.loseLine = 1.5f;
		// The walls (tag "bound", layer 10, on which the gun's guide line finds them): at the sides of the
		// nine jellies of a long row and beyond the far row, half a pitch from them.
		foreach ((string name, float x, float z, float width, float length) in new[] { ("lbound", jd.h_pos - 0.85f, -1.5f, 1, 12), ("rbound", jd.h_pos + 8 * jd.h_interval + 0.85f, -1.5f, 1, 12), ("Upbound", 0, -5.35f, 12, 1) })
		{
			GameObject wall = Place(name, typeof(BoxCollider));
			wall.tag = "bound";
			wall.layer = 10;
			wall.transform.position = new Vector3(x, 0, z);
			wall.transform.localScale = new Vector3(width, 1, length);
		}
		GameObject gun = Place("Gun", typeof(Gun), typeof(SphereCollider));
		gun.transform.position = new Vector3(0, 0, 4);
		gun.layer = 9;
		gun.GetComponent<SphereCollider>().isTrigger = true;
		gun.GetComponent<Gun>().layer = 1 << 10;
		Place("Sence", typeof(Sence));
		Place("Cages", typeof(Cages));
		// The skill panel starts before the game UI, which may hide it (timed levels) before its Start.
		Place(UI + "skillpanel", typeof(skillPanel));
		GameUi ui = Put<GameUi>(UI + "GameUi");
		ui.itemusecolor = new[] { Color.white, new Color(0.5f, 0.5f, 0.5f) };
		ui.comboColor = new[] { Color.white, Color.yellow, new Color(1, 0.5f, 0), Color.red };
		Place(UI + "gamebegin", typeof(GameBegin));
		// The energy point that a win gives back: an effect that flies (its tween) to the energy label.
		Put<WinInterface>(UI + "winInterface").trans_heartfx_add = Prefab("heartfx_add", typeof(heartFx_add), typeof(TweenPosition));
		Place(UI + "loseInterface", typeof(loseInterface));
		Place(UI + "fuhuoInterface", typeof(fuhuoInterface));
		// The fast-mode prize wheel's six slots, 60 degrees apart (the scene's radius is not known: a plain 150).
		Put<FastModeWin>(UI + "fastmodewin").iconPos = Enumerable.Range(0, 6).Select(i => Quaternion.Euler(0, 0, 60 * i) * new Vector3(0, 150, 0)).ToArray();
		Place(UI + "gamepause", typeof(GamePause));
		Place(UI + "gameset", typeof(GameSet));
		Place(UI + "customerservice", typeof(CustomerService));
		Place(UI + "UI_SpecialEvent", typeof(SpecialEvent));
		Place(UI + "starexplanation", typeof(StarExplanation));
		Place(UI + "stv_starexplanation", typeof(Stv_StarExplanation));
		Place(UI + "backtimeclock", typeof(BackTimeClock));
		Place(UI + "pushui", typeof(PushUi));
		Shops();
		Place("changjing_juese", typeof(changjing_juese));
		// The factory's conveyor belt and backdrop, which the board drives.
		if (landscape == Sence.SenceType.Factory)
		{
			Place("场景5/lvdai", typeof(TurnMaterialOffset));
			Place("场景5/bg", typeof(Factorybg));
		}
		// The boss: a trigger on a kinematic body (it flies over the board and lands among the jellies),
		// its box above its feet. What hits it: the lightning that a cleared peach strikes from above
		// (a trigger column), and the gun's spray (a trigger, as it takes the jellies it meets too).
		Transform boss = Prefab("boss", typeof(NewBoss2), typeof(BoxCollider), typeof(Rigidbody));
		boss.GetComponent<BoxCollider>().isTrigger = boss.GetComponent<Rigidbody>().isKinematic = true;
		boss.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		jd.trans_boss = boss;
		Transform shandian = Prefab("FX_shandian", typeof(ShandianFX), typeof(BoxCollider));
		shandian.tag = "shandian";
		shandian.GetComponent<BoxCollider>().isTrigger = true;
		shandian.GetComponent<BoxCollider>().center = new Vector3(0, 3, 0);
		shandian.GetComponent<BoxCollider>().size = new Vector3(1, 6, 1);
		jd.trans_FX_shandian = shandian;
		Transform spray = Prefab("spray", typeof(Spray), typeof(SphereCollider));
		spray.tag = "Spray";
		spray.GetComponent<SphereCollider>().isTrigger = true;
		gun.GetComponent<Gun>().trans_Spray = spray;
	}

	static void JumpBox()
	{
		Common();
		UIManager ui = Put<UIManager>("Canvas");
		ui.tag = "UIManager";
		ui.UI_Panel_list.Add(ui.Default_Show_UI = Place("Canvas/GamePanel", typeof(ControlPanel)));
		GameOverPanel over = Put<GameOverPanel>("Canvas/GameOverPanel");
		ui.UI_Panel_list.Add(over.gameObject);
		Place("CameraRoot", typeof(MainCameraMove)).tag = "CameraRoot";
		// The ground under the stages (tall boxes standing on it), the player above the first one.
		Transform ground = Place("Ground", typeof(Ground), typeof(BoxCollider)).transform;
		ground.position = new Vector3(0, -3, 0);
		ground.localScale = new Vector3(100, 1, 100);
		GameObject player = Place("Player", typeof(player), typeof(Rigidbody), typeof(BoxCollider));
		player.tag = "Player";
		player.transform.position = new Vector3(0, 4, 0);
		player.GetComponent<player>().player_model = Place("Player/model", typeof(playerModel));
		// A stage: its model picked from a list, and a place for a prop. Its body brings it straight down
		// onto the ground (new ones are made above it); its blend animation (the squash let go) ends by
		// calling stageBlendFinish, which sends the player off.
		Type[] stageParts = { typeof(stage), typeof(BoxCollider), typeof(Rigidbody), typeof(Animator) };
		Transform stagePrefab = Prefab("stage", stageParts);
		foreach (Transform t in new[] { stagePrefab, Place("StageManager/stage0", stageParts).transform, Place("StageManager/stage1", stageParts).transform })
		{
			t.tag = "Stage";
			t.localScale = new Vector3(3, 5, 3);
			t.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			t.GetComponent<Animator>().endMessages["stageBlend"] = "stageBlendFinish";
			Transform model = t.Find("Model");
			if (model.GetComponents<stageModel>().Length == 0) model.gameObject.AddComponent<stageModel>().stage_model_list.Add(Prefab("stagemodel").gameObject);
			if (t.Find("prop").GetComponents<prop>().Length == 0) t.Find("prop").gameObject.AddComponent<prop>();
		}
		stageManager sm = Put<stageManager>("StageManager");
		sm.tag = "StageManager";
		sm.stage_prefab = stagePrefab.gameObject;
		sm.cur_stage = GameObject.Find("StageManager/stage0");
		sm.end_stage = GameObject.Find("StageManager/stage1");
		sm.end_stage.transform.position = new Vector3(4, 0, 0);
		// The props by name (prop keeps its prefab's name): the coin first, then the three items.
		sm.prop_prefab_list.AddRange(new[] { "jinbi", "putao", "tieqiu", "zhadan" }.Select(n => Prefab(n).gameObject));
		// Tuning that the scene would set (not known; plain values): next stage 4 to 6 away, stage size 3 down
		// to 1.5 (a gap always between them).
		sm.nextJump_min_x = sm.nextJump_min_z = 4;
		sm.nextJump_max_x = sm.nextJump_max_z = 6;
		sm.stage_size_max = 3;
		sm.stage_size_min = 1.5f;
		sm.stage_size_change = 0.1f;
		ControlPanel cp = ui.Default_Show_UI.GetComponent<ControlPanel>();
		cp.jumpPressure_min = 1;
		cp.jumpPressure_max = 10;
		cp.jumpPressureDt = 5;
		// The panels' buttons, wired to the scripts as the scene wires them.
		Put<UnityEngine.UI.Button>("Canvas/GameOverPanel/playAgain").onClick.AddListener(over.playeAgainClick);
		Put<UnityEngine.UI.Button>("Canvas/GameOverPanel/back").onClick.AddListener(over.MeumBackClick);
		Put<UnityEngine.UI.Button>("Canvas/GamePanel/back").onClick.AddListener(cp.MeumBackClick);
	}
}
