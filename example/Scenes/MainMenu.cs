// The MainMenu scene, as its scene file held it (../shared/scenes.md): the managers, the hangar with its three
// crafts, the menu screens and their buttons, the splash, the tutorial, the loading screen and the kion exchange panel.
using System.Linq;
using UnityEngine;
using static Start.Build;

namespace Start
{
	static class MainMenu
	{
		/// <summary>
		/// Creates the objects in dependency order and then fills in the references between them.
		/// Returns a Scene whose first list is the music, the settings, the upgrades, then each
		/// screen's panel animator.
		/// </summary>
		public static Scene Build()
		{
			// The settings come first because the music is built from them.
			var settings = Shared.Settings();
			var music = Shared.Music(settings);
			var gm = Obj("GameManager");
			// The upgrades, stats, game state, objectives, perks and reset managers all sit on the
			// one GameManager object. The reset yes button later lists gm.transform.
			var upgrades = Shared.Upgrades(gm);
			var stats = Add<StatsManager>(gm);
			var gsm = Add<GameStateManager>(gm);
			// Stats and game state are linked only once both exist on the GameManager.
			Shared.Stats(stats, gsm);
			Shared.Objectives(Add<ObjectivesManager>(gm), gsm);
			Shared.Perks(gm);
			var reset = Add<ResetManager>(gm);
			reset.settingsManager = settings;

			var cam = Obj("Main Camera", null, 0, 0, -10);
			// The MainCamera tag is what Unity's Camera.main looks up.
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			Clips(cam, 1, "camera_superdefault", "camera_standard", "menucamera_standard");
			Add<OnTouchDownUp>(cam);
			// The crane's five clips move between the three hangar stands. The menu manager gets
			// the crane at the end of Build.
			var crane = Obj("CameraCrane");
			Clips(crane, 1, "menucamcrane_first_to_second", "menucamcrane_second_to_third", "menucamcrane_second_to_first",
				"menucamcrane_third_to_second", "menucamcrane_third_to_first");

			// The skins are set up before the menu shows the skin button, whose choice they take.
			var skins = Add<CraftSkinManager>(Obj("CraftSkinManager"));
			// The reset manager holds both the settings and the skins.
			reset.craftSkinManager = skins;
			var mmm = Add<MainMenuManager>(Obj("MainMenuManager"));
			var tutorial = Add<TutorialManager>(Obj("TutorialManager"));
			var upgradeConf = Add<UpgradeConfigurer>(Obj("UpgradeConfigurer"));
			var perkConf = Add<PerkConfigurer>(Obj("PerkConfigurer"));
			var extGo = Obj("ExternalManagerMenu");
			var ext = Add<ExternalManagerMenu>(extGo);
			// The menu's external manager shares its object with a cs_ExternalManager.
			Add<cs_ExternalManager>(extGo);

			// Always on screen: the kions and the missions' progress.
			var credits = Add<CreditsPrinter>(Text("kions", null, "", -12, 9).gameObject);
			credits.statsManager = stats;
			credits.preText = "kions: ";
			var progress = Add<ProgressPrinter>(Text("progress", null, "", 12, 9).gameObject);
			progress.statsManager = stats;

			// The hangar: three crafts, each on its stand.
			var crafts = new MenuCraftController[3];
			var bodies = new Renderer[3];
			// Stands sit 10 apart along x: crafts 0, 1 and 2 are at x 0, 10 and 20, with y -3 and
			// z 5.
			for (int i = 0; i < 3; i++)
			{
				var stand = Obj("MenuCraft" + (i + 1), null, i * 10, -3, 5);
				crafts[i] = Add<MenuCraftController>(stand);
				crafts[i].settingsManager = settings;
				crafts[i].menuAnimator = Clips(stand, 1, "menucraft_getout");
				// myID is zero-based, the same as the index into crafts, bodies and craftsNames.
				crafts[i].myID = i;
				Add<CraftMenuAnimHandler>(stand);
				var model = Obj("Craft" + (i + 1), stand.transform);
				// Two Clips calls on the model share one Animation. The default clip is 100 long
				// and the intro is 1 long.
				Clips(model, 100, "craft_default");
				Clips(model, 1, "craft_intro");
				crafts[i].myCraft = model.transform;
				var body = Obj("Body" + (i + 1), model.transform);
				// The body renderer keeps _Emission and _ReflectColor white. It is later given to
				// the skins as that craft's renderer.
				bodies[i] = Look(body, "_Emission", "_ReflectColor");
				var cubemaps = Add<CubemapChanger>(body);
				cubemaps.hangar = Art<Cubemap>("hangar");
				cubemaps.track = Art<Cubemap>("track");
			}

			// Each craft's lock stands by it in the hangar, with its caption; the other crafts' are out of view at start.
			var locks = Enumerable.Range(1, 3).Select(i =>
			{
				// Each lock button ("craft1lock button" and so on) is a child of its craft's
				// stand, 2 above it, and its only listener is the skins manager.
				var b = Button("craft" + i + "lock", crafts[i - 1].transform, 0, 2, "unlock", skins);
				Add<LockButtonHelper>(b.gameObject).mainMenuManager = mmm;
				// Only lock 1 stays active. Locks 2 and 3 and their children start inactive.
				b.gameObject.SetActiveRecursively(i == 1);
				return b;
			}).ToArray();
			// The list alternates text and shadow per lock, so indices 0/1 belong to lock 1, 2/3
			// to lock 2 and 4/5 to lock 3. These indices are assigned to the skins near the end of
			// Build. The shadow sits 0.05 right and 0.05 down.
			var lockTexts = locks.SelectMany((b, i) => new[] { Text("lock" + (i + 1) + " text", b.transform, "", 0, 1), Text("lock" + (i + 1) + " shadow", b.transform, "", 0.05f, 0.95f) }).ToArray();

			// Screens. A screen's configurer is its last child: its OnEnable follows the activation of the rest.
			MenuScreen Screen(string id)
			{
				// The panel animator is added before the MenuScreen with no appearing states. The
				// final Scene list finds it on each screen with GetComponent.
				var go = Obj(id, null);
				Panel(go, 0);
				var s = Add<MenuScreen>(go);
				s.id = id;
				return s;
			}
			// A purchase's two screens: the question with yes and no, and the refusal with back.
			(MenuScreen, MenuScreen) Purchase(string what, string sadId, string buttons, Component listener, out TextMesh question, out TextMesh refusal)
			{
				// The question screen is named what + "_ensure", except for "perk", which gives
				// "perks_ensure".
				var ensure = Screen(what == "perk" ? "perks_ensure" : what + "_ensure");
				question = Text(what + " question", ensure.transform, "", 0, 3);
				Button(buttons + "_yes", ensure.transform, -3, -3, "yes", listener);
				// The "no" here and the "back" on the refusal screen share the id buttons +
				// "_back". One listener receives both.
				Button(buttons + "_back", ensure.transform, 3, -3, "no", listener);
				// Both purchase screens are made at the root, not under the screen that opens
				// them.
				var sad = Screen(sadId);
				refusal = Text(what + " refusal", sad.transform, "", 0, 3);
				Button(buttons + "_back", sad.transform, 0, -3, "back", listener);
				return (ensure, sad);
			}
			var main = Screen("mainmenu");
			var t = main.transform;
			// The race button's listeners, in order, are the settings, the menu manager and the
			// three crafts.
			var start = Button("start", t, 0, -6, "race now", settings, mmm, crafts[0], crafts[1], crafts[2]);
			Button("options", t, -9, -6, "options", mmm);
			var statsScreen = Screen("stats");
			// The stats printer lives on the stats screen but also listens to the stats button on
			// the main screen.
			var statsPrinter = Add<TriDeStatsPrinterMenu>(Text("stats line", statsScreen.transform, "", -3, 4).gameObject);
			statsPrinter.statsManager = stats;
			Button("stats", t, -9, -7.5f, "stats", mmm, statsPrinter);
			Button("upgrades", t, 9, -6, "upgrades", mmm);
			Button("perks", t, 9, -7.5f, "perks", mmm);
			Button("get_creds", t, -12, 7.5f, "get kions", ext);
			Button("gamecenter", t, 12, -9, "game center", ext);
			Button("more_games", t, 9, -9, "more games", ext);
			var left = Button("craft_left", t, -9, 0, "<", mmm, skins);
			var right = Button("craft_right", t, 9, 0, ">", mmm, skins);
			// A null caption leaves the button without captionHolders. Its choice text is attached
			// separately as choiceCaptionHolders.
			var skinChoice = Button<TriDeMultiChoiceButton>("craft_skin", t, 0, -3, null, skins);
			// Choices and captions are one shared array, so changing one changes the other.
			skinChoice.choices = skinChoice.choicesCaptions = new[] { "color scheme 1", "color scheme 2", "color scheme 3" };
			skinChoice.choiceCaptionHolders = new[] { Text("craft_skin", skinChoice.transform, "") };
			var craftName = Text("craft name", t, "", 0, 4);
			var craftNameShadow = Text("craft name shadow", t, "", 0.05f, 3.95f);
			var tapToChange = Text("tap to change", t, "tap to change the colors", 0, -4);

			var options = Screen("options");
			t = options.transform;
			var mfx = Button<TriDeCheckButton>("mfx", t, -5, 4, "music", settings);
			var sfx = Button<TriDeCheckButton>("sfx", t, -5, 2, "sounds", settings);
			foreach (var check in new[] { mfx, sfx })
			{
				// On, off and state holders sit at local x 3 and 4 and are named from the button
				// id, for example "mfx on" and "mfx state".
				check.onIcon = Obj(check.buttonID + " on", check.transform, 3).transform;
				check.offIcon = Obj(check.buttonID + " off", check.transform, 3).transform;
				check.onOffCaptionHolders = new[] { Text(check.buttonID + " state", check.transform, "", 4) };
			}
			var controls = Button<TriDeMultiChoiceButton>("controls", t, -5, 0, null, settings);
			controls.choices = controls.choicesCaptions = new[] { "tilt", "touch", "slide" };
			// The icons follow the choices' order: tilt, touch, slide.
			controls.choicesIcons = new[] { "tilt", "touch", "slide" }.Select(c => Obj(c + " icon", controls.transform, 3).transform).ToArray();
			controls.choiceCaptionHolders = new[] { Text("controls", controls.transform, "") };
			Add<BatteryBlinker>(controls.gameObject).batteryIcon = Obj("battery", controls.transform, 5).transform;
			// The back button tells the settings first, then the menu manager.
			Button("options_back", t, -9, -7, "back", settings, mmm);
			Button("how_to_play", t, 5, 4, "how to play", tutorial);
			Button("credits", t, 5, 2, "credits", mmm);
			Button("reset", t, 5, 0, "reset", mmm);

			// The stats screen was made with the main screen; its back button is added here.
			Button("stats_back", statsScreen.transform, -9, -7, "back", mmm);

			var upgradesScreen = Screen("upgrades");
			t = upgradesScreen.transform;
			Button("shields_upgr", t, -6, 5, "shields", upgradeConf);
			Button("energy_upgr", t, -6, 3, "energy", upgradeConf);
			Button("magnet_upgr", t, -6, 1, "magnet", upgradeConf);
			Button("agility_upgr", t, -6, -1, "agility", upgradeConf);
			Button("upgrades_back", t, -9, -7, "back", upgradeConf, mmm);
			upgradeConf.upgradeManager = upgrades;
			upgradeConf.mainMenuManager = mmm;
			upgradeConf.statsManager = stats;
			upgradeConf.creditsPrinter = credits;
			// Each upgrade has five level marks, from x -2 to 0 at its row's height.
			upgradeConf.shieldsLevel = Row("shields level", t, 5, -2, 5);
			upgradeConf.energyLevel = Row("energy level", t, 5, -2, 3);
			upgradeConf.magnetLevel = Row("magnet level", t, 5, -2, 1);
			upgradeConf.agilityLevel = Row("agility level", t, 5, -2, -1);
			upgradeConf.shieldsDesc = Text("shields price", t, "", 5, 5);
			upgradeConf.energyDesc = Text("energy price", t, "", 5, 3);
			upgradeConf.magnetDesc = Text("magnet price", t, "", 5, 1);
			upgradeConf.agilityDesc = Text("agility price", t, "", 5, -1);
			// The configurer is moved under the upgrades screen after its buttons, rows and texts.
			// The purchase screens are roots, so it stays the screen's last child as the screen
			// comment requires.
			upgradeConf.transform.parent = t;
			// Out arguments write the question and refusal texts straight into happyText and
			// sadText.
			var (upgradeEnsure, upgradeSad) = Purchase("upgrade", "upgrade_notenough", "upgradeconf", upgradeConf, out upgradeConf.happyText, out upgradeConf.sadText);

			var perksScreen = Screen("perks");
			t = perksScreen.transform;
			Button("repair_perk", t, -6, 5, "repair", perkConf);
			Button("score_perk", t, -6, 3, "score", perkConf);
			Button("reactor_perk", t, -6, 1, "reactor", perkConf);
			Button("head_perk", t, -6, -1, "head start", perkConf);
			Button("perks_back", t, -9, -7, "back", perkConf, mmm);
			// The PerksManager is fetched from the GameManager object. GetComponent returns null
			// if none is there.
			perkConf.perksManager = gm.GetComponent<PerksManager>();
			perkConf.mainMenuManager = mmm;
			perkConf.statsManager = stats;
			perkConf.creditsPrinter = credits;
			perkConf.repairDesc = Text("repair price", t, "", 2, 5);
			perkConf.scoreDesc = Text("score price", t, "", 2, 3);
			perkConf.reactorDesc = Text("reactor price", t, "", 2, 1);
			perkConf.headDesc = Text("head price", t, "", 2, -1);
			perkConf.repairQuant = Text("repair quantity", t, "", 7, 5);
			perkConf.scoreQuant = Text("score quantity", t, "", 7, 3);
			perkConf.reactorQuant = Text("reactor quantity", t, "", 7, 1);
			perkConf.headQuant = Text("head quantity", t, "", 7, -1);
			// Reparented last for the same reason as the upgrade configurer.
			perkConf.transform.parent = t;
			var (perkEnsure, perkSad) = Purchase("perk", "perks_notenough", "perkconf", perkConf, out perkConf.happyText, out perkConf.sadText);

			// The unlock purchase reports to the skins manager, which holds its question and
			// refusal texts.
			var (unlockEnsure, unlockSad) = Purchase("unlock", "unlock_notenough", "unlockconf", skins, out skins.happyText, out skins.sadText);

			var resetEnsure = Screen("reset_ensure");
			Text("reset question", resetEnsure.transform, "reset all the progress?", 0, 3);
			// The listeners, in order, are the GameManager object, both printers, the skins and
			// the menu manager.
			Button("reset_yes", resetEnsure.transform, -3, -3, "yes", gm.transform, credits, progress, skins, mmm);
			Button("reset_back", resetEnsure.transform, 3, -3, "no", mmm);
			var resetInfo = Screen("reset_info");
			Text("reset done", resetInfo.transform, "the progress is reset", 0, 3);
			// Both reset screens use the id "reset_back".
			Button("reset_back", resetInfo.transform, 0, -3, "back", mmm);

			var creditsScreen = Screen("credits");
			Text("credits text", creditsScreen.transform, "BTTD: made by its team", 0, 3);
			Button("credits_more", creditsScreen.transform, 5, -7, "more", mmm);
			Button("credits_back", creditsScreen.transform, -9, -7, "back", mmm);
			var urlTrigger = Add<URLTrigger>(Obj("URLTrigger"));
			urlTrigger.myUrl = "http://example.com/bttd";
			var underline = Add<UnderlineLittleHelper>(Obj("url underline", creditsScreen.transform, 0, -1.5f));
			underline.normal = Obj("underline", underline.transform).transform;
			underline.over = Obj("underline over", underline.transform).transform;
			// The link button tells both the URL trigger and the underline.
			Button("url", creditsScreen.transform, 0, -1, "visit the website", urlTrigger, underline);
			var credits2 = Screen("credits2");
			Text("credits2 text", credits2.transform, "thanks for playing", 0, 3);
			Button("credits2_back", credits2.transform, -9, -7, "back", mmm);

			// The splash, shown once a run.
			var splash = Obj("Splash", null, 0, 0, -5);
			var splashText = Text("splash", splash.transform, "BTTD");
			// The splash fades its image renderer and its text at speed 1.
			Fader(splash, 1, Look(Obj("splash image", splash.transform)), splashText);
			Add<SplashManager>(splash).aTexture = Art<Texture>("splash");
			var scaler = Add<SplashScaler>(splash);
			scaler.scx = scaler.scy = 1;

			// The tutorial: a common layout and four pages, the first for each control scheme.
			var layout = Obj("tutorial layout", tutorial.transform);
			var pageNo = Text("page number", layout.transform, "", 9, -8);
			var blinker = Add<UIBlinker>(Text("tap next", layout.transform, "- tap next -", 0, -8).gameObject);
			tutorial.commonLayout = Fader(layout, 2, Look(Obj("tutorial background", layout.transform)), pageNo, blinker);
			PanelFader Page(string name, string text, string next)
			{
				var page = Obj(name, tutorial.transform);
				// Each page is a child of the tutorial and fades its text and its next button.
				// Every next button listens to the tutorial.
				return Fader(page, 2, Text(name + " text", page.transform, text, 0, 3), Button(next, page.transform, 9, -6, "next", tutorial));
			}
			var tilt = Page("page1 tilt", "tilt the phone to steer", "tutorial1_next");
			var touch = Page("page1 touch", "touch left or right to steer", "tutorial1_next");
			var slide = Page("page1 slide", "slide the stick to steer", "tutorial1_next");
			// The pages array starts with the tilt page. The touch and slide first pages share the
			// id "tutorial1_next" and are reached through the page1_touch and page1_slide fields
			// instead.
			tutorial.pages = new[] { tilt, Page("page2", "hit the good barriers, dodge the bad ones", "tutorial2_next"),
				Page("page3", "collect ion orbs for energy", "tutorial3_next"), Page("page4", "dash and focus cost energy", "tutorial4_next") };
			tutorial.page1_tilt = tilt.transform;
			tutorial.page1_touch = touch.transform;
			tutorial.page1_slide = slide.transform;
			tutorial.settingsManager = settings;
			tutorial.mainMenuManager = mmm;
			tutorial.continueBlinker = blinker;
			tutorial.pageNoDisp = pageNo;

			// The loading screen, faded in at start.
			var loading = Loading(mmm, ext);

			// The kion exchange panel, drawn by OnGUI.
			var kionGo = Obj("KionExchangePanel");
			var kionPanel = Add<KionExchangePanel>(kionGo);
			Add<cs_ExternalManager>(kionGo);
			kionPanel.mySkin = Art<GUISkin>("skin");
			kionPanel.icon = Art<Texture2D>("kion");
			kionPanel.x_icon = Art<Texture2D>("close");
			// The panel background is a root object at z -1, passed to the panel as a transform.
			var bg = Obj("kion panel background", null, 0, 0, -1);
			Look(bg);
			kionPanel.bg = bg.transform;
			ext.statsManager = stats;
			ext.creditsPrinter = credits;
			ext.kionPanel = kionPanel;

			skins.settingsManager = settings;
			skins.mainMenuManager = mmm;
			skins.statsManager = stats;
			skins.raceNowBut = start;
			skins.craft1Renderer = bodies[0];
			skins.craft2Renderer = bodies[1];
			skins.craft3Renderer = bodies[2];
			// Gives three textures for one craft, named "craftN skin1" to "craftN skin3".
			Texture[] Skins(int craft) => Enumerable.Range(1, 3).Select(i => Art<Texture>("craft" + craft + " skin" + i)).ToArray();
			skins.craft1Skins = Skins(1);
			skins.craft2Skins = Skins(2);
			skins.craft3Skins = Skins(3);
			// One ShopItem per price, in argument order. For example, craft 2 gets 5000, 1000 and
			// 2000.
			ShopItem[] Prices(params int[] p) => p.Select(x => new ShopItem { price = x }).ToArray();
			skins.craft1ShopItems = Prices(0, 1000, 2000);
			skins.craft2ShopItems = Prices(5000, 1000, 2000);
			skins.craft3ShopItems = Prices(10000, 1000, 2000);
			// Each unlocked array has three entries, one per skin. Only craft 1's first is true at
			// start.
			skins.craft1Unlocked = new[] { true, false, false };
			skins.craft2Unlocked = new[] { false, false, false };
			skins.craft3Unlocked = new[] { false, false, false };
			skins.craft1Lock = locks[0];
			skins.craft2Lock = locks[1];
			skins.craft3Lock = locks[2];
			skins.skinChoiceBut = skinChoice;
			skins.creditsPrinter = credits;
			skins.tapToChangeCaption = tapToChange;
			skins.lock1UpText = lockTexts[0];
			skins.lock1UpTextShadow = lockTexts[1];
			skins.lock2UpText = lockTexts[2];
			skins.lock2UpTextShadow = lockTexts[3];
			skins.lock3UpText = lockTexts[4];
			skins.lock3UpTextShadow = lockTexts[5];

			mmm.settingsManager = settings;
			mmm.gameStateManager = gsm;
			mmm.cameraCrane = crane.transform;
			// Names are in craft order, so index i names the craft whose myID is i.
			mmm.craftsNames = new[] { "Arrow", "Falcon", "Hammer" };
			mmm.craftNameHolder = craftName;
			mmm.craftNameHolderShadow = craftNameShadow;
			// A screen leaving or entering sideways is offset 30 units left or right.
			mmm.leftPosDelta = new Vector3(-30, 0, 0);
			mmm.rightPosDelta = new Vector3(30, 0, 0);
			mmm.appearingDamping = 15;
			mmm.mainMenu = main;
			// The fourteen other screens; the main screen is kept apart in mainMenu.
			mmm.screens = new[] { options, statsScreen, upgradesScreen, upgradeEnsure, upgradeSad, perksScreen, perkEnsure, perkSad,
				unlockEnsure, unlockSad, resetEnsure, resetInfo, creditsScreen, credits2 };
			mmm.loading = loading;
			mmm.tutorial = tutorial;
			mmm.craftLeftBut = left;
			mmm.craftRightBut = right;

			settings.musicButton = mfx;
			settings.soundButton = sfx;
			settings.controlsButton = controls;

			// The main screen is appended last. The Scene's first list is therefore music,
			// settings, upgrades, the fourteen screens' animators and then main's, eighteen in
			// all.
			var screens = mmm.screens.Append(main).Select(s => (Component)s.GetComponent<UIPanelAnimator>());
			return new Scene { first = new Component[] { music, settings, upgrades }.Concat(screens).ToArray() };
		}

		// The loading screen: a tip, "TapToTXT" and "LoadingAnimation", faded in by start (and by the race at its start).
		public static LoadingScreenController Loading(MainMenuManager mmm, ExternalManagerMenu ext)
		{
			// Also built by the race scene with both arguments null.
			var go = Obj("LoadingScreen", null, 0, 0, -6);
			var tapTo = Text("TapToTXT", go.transform, "loading...", 0, -6);
			// The TapToTXT text blinks.
			Add<UIBlinker>(tapTo.gameObject);
			var anim = Obj("LoadingAnimation", go.transform, 9, -6);
			Look(anim);
			var tip = Text("tip", go.transform, "", 0, 0);
			var tips = Add<TipsManager>(go);
			tips.tips = new[] { "tip: hit the good barriers for points", "tip: ion orbs fill your energy", "tip: dash smashes barriers",
				"tip: focus slows the time down", "tip: three health goodies give a shield back" };
			tips.tipsText = tip;
			tips.mainMenuManager = mmm;
			// The background renderer, TapToTXT, the animation object and the tip are faded
			// together at speed 2.
			var fade = new Component[] { Look(Obj("loading background", go.transform)), tapTo, anim.transform, tip };
			// With no menu manager (the race scene's call), a captionless continue button is
			// added. It listens to the loading object itself and fades with the rest.
			if (!mmm) fade = fade.Append(Button("loading_continue", go.transform, 0, 0, null, go.transform).transform).ToArray();
			Fader(go, 2, fade);
			// The controller is added after the fader, on the same object.
			var l = Add<LoadingScreenController>(go);
			l.mainMenuManager = mmm;
			l.externalManagerMenu = ext;
			return l;
		}
	}
}
