// The MainScene (the race), as its scene file held it (../shared/scenes.md): the managers, the craft and its camera,
// the track with its bones and the piece templates that Mother and the Achtung waves copy, the HUD and the panels.
using System.Linq;
using UnityEngine;
using static Start.Build;

namespace Start
{
	static class MainScene
	{
		/// <summary>
		/// computer picks the computer controls method instead of tilt. The returned Scene puts
		/// music, settings and upgrades first and the game state manager alone last.
		/// </summary>
		public static Scene Build(bool computer)
		{
			var settings = Shared.Settings();
			var music = Shared.Music(settings);

			// The platform's services, woken before the achievements that they submit.
			var extGo = Obj("ExternalManagerIngame");
			var ext = Add<ExternalManagerIngame>(extGo);
			Add<cs_ExternalManager>(extGo);
			// The external manager gets the settings before anything else refers to it.
			ext.settingsManager = settings;

			// The managers. The upgrades are applied first, the game state is set last (see the Scene returned).
			var gm = Obj("GameManager");
			var upgrades = Shared.Upgrades(gm);
			var stats = Add<StatsManager>(gm);
			var objectives = Add<ObjectivesManager>(gm);
			var levels = Add<LevelsManager>(gm);
			var perks = Shared.Perks(gm);
			var achievements = Add<AchievementsManager>(gm);
			var gsu = Add<GameStateUpgradable>(gm);
			var ssm = Add<SpecialStatesManager>(gm);
			var ssu = Add<SpecialStatesUpgradable>(gm);
			var gsm = Add<GameStateManager>(gm);
			Shared.Stats(stats, gsm);
			Shared.Objectives(objectives, gsm);
			gsm.levelsManager = levels;
			// Life starts at 3 and is capped at 7. The global speed starts at 10.
			gsm.initialLife = 3;
			gsm.maxLife = 7;
			gsm.initialGlobalSpeed = 10;
			// The endgame slows time to 0.3 with damping 2. Pause goes to 0.01 with damping 10.
			gsm.endgameTimescale = 0.3f;
			gsm.endgameTimescaleDamping = 2;
			gsm.pauseTimescale = 0.01f;
			gsm.pauseTimescaleDamping = 10;
			// Five levels: index i has multiplier i + 1 and speed 10 + 2i. Index 2, for example,
			// gives multiplier 3 and speed 14. Level 0's speed equals the initial global speed.
			levels.levelsMultipliers = new float[] { 1, 2, 3, 4, 5 };
			levels.levelsSpeeds = new float[] { 10, 12, 14, 16, 18 };
			achievements.gameStateManager = gsm;
			achievements.achievements = Shared.Achievements();
			achievements.externalManagerIngame = ext;
			ssm.gameStateManager = gsm;
			ssm.settingsManager = settings;
			// Energy is handled in portions of a quarter.
			ssm.energyPortion = 0.25f;

			// The camera and its crane; the crane's intro plays when the scene loads.
			var crane = Obj("Camera Crane Head", null, 0, 4, -10);
			var intro = new AnimationClip { name = "cam_crane_startgame", length = 4 };
			var craneAnim = Clips(crane, 4, intro.name);
			// The crane's default clip is a 4-long clip named cam_crane_startgame, the same name
			// and length as the one Clips registered.
			craneAnim.clip = intro;
			var cam = Obj("Main Camera", null, 0, 2, -8);
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			Clips(cam, 1, "camera_superdefault", "camera_standard");
			var camera = Add<CameraController>(cam);
			camera.gameStateManager = gsm;
			// The crane head goes into the camera's nested camAnims settings.
			camera.camAnims.craneHead = crane.transform;
			Add<OnTouchDownUp>(cam);

			// The track: the bones that Mother walks, the surface that scrolls and takes the colours, the scythe.
			var track = Obj("Track");
			// Sixteen clips, each 2 long: an in and an out for each of eight directions.
			Clips(track, 2, "up_in", "up_out", "down_in", "down_out", "left_in", "left_out", "right_in", "right_out", "left_up_in", "left_up_out",
				"right_up_in", "right_up_out", "left_down_in", "left_down_out", "right_down_in", "right_down_out");
			Add<TrackAnimationManager>(track).gameStateManager = gsm;
			var frontRoot = Obj("FrontRootBone", track.transform);
			// The front chain steps 20 along z three times, so the leaf is 60 ahead of the front
			// root.
			var frontLeaf = Obj("FrontLeafBone", Obj("FrontBone2", Obj("FrontBone1", frontRoot.transform, 0, 0, 20).transform, 0, 0, 20).transform, 0, 0, 20);
			var backRoot = Obj("BackRootBone", track.transform);
			var back1 = Obj("BackBone1", backRoot.transform, 0, 0, -10);
			// The light hangs off BackBone1, beside the chain, and carries the tag "NotBone".
			Obj("TrackLight", back1.transform, 2).tag = "NotBone";
			// The back chain steps -10 three times, so the leaf is 30 behind the back root.
			var backLeaf = Obj("BackLeafBone", Obj("BackBone2", back1.transform, 0, 0, -10).transform, 0, 0, -10);
			var surface = Obj("TrackSurface", null, 0, -0.5f, 0);
			var road = Obj("Road", surface.transform);
			Look(road, "_Emission");
			Add<TrackScrollerSettings>(road);
			Add<TrackColorSettings>(road);
			var walls = Obj("Walls", surface.transform);
			Look(walls, "_Emission");
			// The walls take the track colours at half value; the road takes them at the full
			// value.
			Add<TrackColorSettings>(walls).colorValMultiplier = 0.5f;
			var scroller = Add<TrackScroller>(surface);
			scroller.useGlobalSpeed = true;
			// The surface scrolls at 0.05 times the global speed.
			scroller.globalSpeedMultiplier = 0.05f;
			scroller.gameStateManager = gsm;
			Add<TrackMovementForTrails>(surface);
			var colors = Add<TrackColorManager>(surface);
			colors.gameStateManager = gsm;
			colors.levelsManager = levels;
			colors.updateWithLevels = true;
			// Five colours, one per level in the levels arrays.
			colors.colors = new[] { new Color(0, 0.5f, 1), new Color(0, 1, 0.5f), new Color(1, 0.8f, 0), new Color(1, 0.3f, 0), new Color(1, 0, 0.5f) };
			colors.dashChange = colors.slomoChange = 0.1f;
			var scythe = Obj("GrimScythe", null, 0, 0, -6);
			// The scythe is a 7.9-wide box 6 behind the origin.
			Add<BoxCollider>(scythe).size = new Vector3(7.9f, 3, 0.5f);
			Add<GrimScythe>(scythe);

			// The HUD and the panels hang in front of the camera.
			var hud = Obj("HUD", cam.transform, 0, 0, 2);
			var panels = Obj("Panels", cam.transform, 0, 0, 1);

			// The craft, between its boundaries.
			var craft = Obj("Craft");
			var choice = Add<CraftChoiceManager>(craft);
			var craftEffects = Add<EffectTrigger>(craft);
			var controls = Add<ControlsManager>(craft);   // the input, read before the craft moves
			var keys = Add<ComputerMovement>(craft);
			Add<AccelerometerMovement>(craft);
			Add<cs_ExternalManager>(craft);
			var touch = Add<TouchMovement>(craft);
			var slideMovement = Add<SlideMovement>(craft);
			var cc = Add<CraftController>(craft);
			// The craft's collider is 1.5 wide, 0.5 high and 2 deep.
			Add<BoxCollider>(craft).size = new Vector3(1.5f, 0.5f, 2);
			Add<CraftUpgradable>(craft);
			choice.settingsManager = settings;
			// Three models under the craft, one per craft choice, each with its own material and
			// cubemaps.
			choice.crafts = Enumerable.Range(1, 3).Select(i =>
			{
				var model = Obj("CraftModel" + i, craft.transform);
				Look(model, "_Emission");
				var cubemaps = Add<CubemapChanger>(model);
				cubemaps.hangar = Art<Cubemap>("hangar");
				cubemaps.track = Art<Cubemap>("track");
				return model.transform;
			}).ToArray();
			choice.deadCrafts = Enumerable.Range(1, 3).Select(i => Wreck("CraftWreck" + i)).ToArray();
			// The craft has its own sparkle and floating-text templates, separate from those the
			// pieces share.
			craftEffects.effect = Sparkle();
			craftEffects.floatingText = Floating();
			var magnet = Obj("Magnet", craft.transform);
			// The magnet zone has radius 1; slow motion scales it by 1.5.
			Add<SphereCollider>(magnet).radius = 1;
			var magnetTrigger = Add<MagnetTrigger>(magnet);
			magnetTrigger.gameStateManager = gsm;
			magnetTrigger.magnetCenter = craft.transform;
			magnetTrigger.slomoSizeMultiply = 1.5f;
			Add<CraftMagnetUpgradable>(magnet);
			var nozzles = Add<NozzlesHandler>(Obj("Nozzles", craft.transform, 0, 0, -1));
			nozzles.gameStateManager = gsm;
			// Each trail gets a new material.
			Add<TrailRenderer>(Obj("NozzleLeft", nozzles.transform, -0.5f)).sharedMaterial = new Material("trail");
			Add<TrailRenderer>(Obj("NozzleRight", nozzles.transform, 0.5f)).sharedMaterial = new Material("trail");
			var flare = Obj("Flare", craft.transform, 0, 0, -1);
			Look(flare, "_Emission");
			var flareAnim = Add<FlareAnimator>(flare);
			flareAnim.gameStateManager = gsm;
			flareAnim.rotationSpeed = 90;
			// The flare scale moves between 90% and 110% in steps of 1.
			flareAnim.minScalePerc = 90;
			flareAnim.maxScalePerc = 110;
			flareAnim.scalePercChange = 1;
			var wrapper = Add<FlareWrapperAnimator>(Obj("FlareWrapper", craft.transform, 0, 0, -1));
			wrapper.gameStateManager = gsm;
			// The wrapper's scale changes by +50% in dash and -30% in slow motion.
			wrapper.dashScalePercChange = 50;
			wrapper.slomoScalePercChange = -30;
			var dashEffect = Effects<FXDashAnimator>("DashEffect", craft.transform);
			var craftCenter = Add<CraftCenterLittleScript>(Obj("CraftCenter", craft.transform));
			// A boundary is a box 1 wide, 2 high and 200 long at the given x. It has a child spark
			// emitter with a minimum emission time of 0.2.
			BoxCollider Boundary(string name, float x)
			{
				var go = Obj(name, null, x);
				var box = Add<BoxCollider>(go);
				box.size = new Vector3(1, 2, 200);
				Add<BoundaryIcon>(go);
				var sparks = Add<SparksInvoker>(go);
				sparks.sparks = Add<ParticleEmitter>(Obj(name + " sparks", go.transform));
				sparks.minEmissionTime = 0.2f;
				return box;
			}
			// The boundary centres are at ±4.5 with half-width 0.5, so the inner faces are at -4.0
			// and 4.0.
			cc.leftBoundary = Boundary("LeftBoundary", -4.5f);
			cc.rightBoundary = Boundary("RightBoundary", 4.5f);
			cc.gameStateManager = gsm;
			cc.specialStatesManager = ssm;
			cc.theCamera = cam.transform;
			cc.dashEffect = dashEffect;
			cc.nearMissDistance = 1.6f;
			cc.externalManagerIngame = ext;
			ssm.theCraft = cc;
			keys.specialStatesManager = ssm;
			// The tilt method stands whenever computer is false.
			controls.controlsMethod = computer ? ControlsMethods.computer : ControlsMethods.tilt;
			controls.settingsManager = settings;
			controls.externalManagerIngame = ext;
			controls.theCraft = cc;
			controls.theCamera = camera;
			controls.gameStateManager = gsm;
			controls.specialStatesManager = ssm;
			// Indices 0 to 3 get the game state, special states, magnet and craft targets. The
			// upgrades list must hold at least four entries.
			upgrades.upgrades[0].target = gsu;
			upgrades.upgrades[1].target = ssu;
			// Found by GetComponent on the magnet object, where it was added with the craft.
			upgrades.upgrades[2].target = magnet.GetComponent<CraftMagnetUpgradable>();
			upgrades.upgrades[3].target = craft.GetComponent<CraftUpgradable>();

			// The pieces' templates, copied by Mother and by the Achtung waves.
			var sparkle = Sparkle();
			var floating = Floating();
			// Fourteen barrier instances. Spawn rates start between 2 and 3 and end between 0.8
			// and 1.2.
			var barrier = Piece<ObstacleBirthController>("Barrier", "BigBaddie", 15, sparkle, Wreck("BarrierWreck"), floating);
			barrier.howManyInstances = 14;
			Rates(barrier, 2, 3, 0.8f, 1.2f);
			var nearMiss = Obj("NearMissZone", barrier.transform);
			// The near-miss zone is on layer 17, a 5-wide strip on each barrier.
			nearMiss.layer = 17;
			Add<BoxCollider>(nearMiss).size = new Vector3(5, 1, 0.4f);
			Add<NearMissZoneController>(nearMiss);
			var good = Piece<BastardBirthController>("GoodBarrier", "BigGoodie", 14, sparkle, Wreck("GoodBarrierWreck"), floating);
			good.howManyInstances = 6;
			Rates(good, 3, 5, 2, 3);
			var health = Piece<BastardBirthController>("Health", "BigGoodieHealth", 16, sparkle, null, floating);
			health.howManyInstances = 3;
			Rates(health, 10, 15, 8, 10);
			// The tag "SmallGoodie" gives the orb a sphere collider and free positions. Sixty
			// instances with a fixed rate of 0.3, then 0.2.
			var orb = Piece<ShredBirthController>("Orb", "SmallGoodie", 14, null, null, floating);
			orb.howManyInstances = 60;
			Rates(orb, 0.3f, 0.3f, 0.2f, 0.2f);
			var orbMagnet = Add<MagnetMovement>(orb.gameObject);
			orbMagnet.damping = 5;
			orbMagnet.myRenderer = orb.renderer;
			orbMagnet.onMaterial = new Material("orb pulled");
			// The pulled orb uses a separate material; its normal one is the material Look gave
			// the template.
			orbMagnet.offMaterial = orb.renderer.sharedMaterial;
			// A barrier and a good barrier each block the other for 0.5.
			barrier.block = new[] { new BlockOtherBastard { which = good, howLong = 0.5f } };
			good.block = new[] { new BlockOtherBastard { which = barrier, howLong = 0.5f } };
			// The wave pieces are left out of bastardsTypes and reached only through the Achtung,
			// with no instance count set here.
			var waveGood = Piece<TripletBirthController>("WaveGood", "BigGoodie", 14, sparkle, null, floating);
			var waveBarrier = Piece<OneThirdBirthController>("WaveBarrier", "BigBaddie", 15, sparkle, null, floating);

			// Mother is an 8-wide, thin collider, 80 ahead and 5 below.
			var mother = Obj("Mother", null, 0, -5, 80);
			Add<BoxCollider>(mother).size = new Vector3(8, 0.1f, 0.1f);
			var m = Add<Mother>(mother);
			m.gameStateManager = gsm;
			m.frontLeafBone = frontLeaf.transform;
			m.frontRootBone = frontRoot.transform;
			m.backLeafBone = backLeaf.transform;
			m.backRootBone = backRoot.transform;
			// The four spawned types, in this order.
			m.bastardsTypes = new BastardBirthController[] { barrier, good, health, orb };
			m.syncRatiosWithSpeed = true;
			var special = Add<SpecialMother>(mother);
			special.gameStateManager = gsm;
			// One wave set, "wall": every 20 to 30, with 2 or 3 waves spaced 1 to 1.5. Calm lasts
			// 2 before and 1 after. A good wave comes first, then two barrier waves.
			special.achtungs = new[] { new Achtung { name = "wall", minRate = 20, maxRate = 30, minWaves = 2, maxWaves = 3,
				minWaveSpace = 1, maxWaveSpace = 1.5f, calmBefore = 2, calmAfter = 1, first = waveGood, second = waveBarrier, third = waveBarrier } };
			var shreds = Add<AllShredsAnimation>(mother);
			// 4 by 4 tiles of 0.25 cover a 1 by 1 area, drawn with the orb's renderer.
			shreds.shredPrefab = orb.renderer;
			shreds.tileSize = 0.25f;
			shreds.tilesX = shreds.tilesY = 4;

			// The HUD.
			var gui = Add<TriDeGuiManager>(hud);
			var guiAnim = Add<TriDeGuiAnimator>(hud);
			guiAnim.gameStateManager = gsm;
			guiAnim.theCraft = craft.transform;
			guiAnim.slomoZChange = 0.3f;
			guiAnim.dashZChange = -0.3f;
			guiAnim.zChangeDamping = guiAnim.gutenTagDamping = 3;
			gui.gameStateManager = gsm;
			// The score is anchored top left, offset 2 right and 1 down.
			gui.score = Corner(Text("score", hud.transform, "0"), Positions.leftTop, 2, -1);
			gui.evilMaterial = new Material("evil");
			gui.goodMaterial = new Material("good");
			gui.evilMaterialTime = gui.goodMaterialTime = 0.5f;
			// Full and empty shield slots are two rows of seven at the same places, x -6 to -3 at
			// y 5. Bonus icons are two rows of three at y 4.
			gui.shieldsFullSlots = Row("shield", hud.transform, 7, -6, 5);
			gui.shieldsEmptySlots = Row("shield slot", hud.transform, 7, -6, 5);
			gui.shieldBonusIcons = Row("health bonus", hud.transform, 3, -6, 4);
			gui.shieldBonusIconsActive = Row("health bonus on", hud.transform, 3, -6, 4);
			var bar = Obj("EnergyBar", hud.transform, 4, 5);
			// Five cells under the bar, added before its controller and not kept in any field.
			Row("energy cell", bar.transform, 5, 0, 0);
			gui.energyBar = Add<EnergyBarController>(bar);
			gsm.tridgui = gui;

			var sideGo = Obj("SideCaptions", hud.transform);
			var side = Add<SideCaptionsController>(sideGo);
			Renderer Representant(string name, float x)
			{
				// Two materials: the one Look made and a second named name + " 2".
				var r = Look(Obj(name, sideGo.transform, x), "_Emission");
				r.sharedMaterials = new[] { r.sharedMaterial, new Material(name + " 2") };
				return r;
			}
			side.leftRepresentant = Representant("caption left", -14);
			side.rightRepresentant = Representant("caption right", 14);
			// Six captions, each offset by i * 0.125. "endgame", at index 5, gets 0.625.
			side.captions = new[] { "none", "shieldslow", "watchout", "level", "hiscore", "endgame" }
				.Select((id, i) => new Caption { id = id, offset = i * 0.125f }).ToArray();
			// One side-caption controller is shared by the game state, craft, levels, special
			// states and overall stats.
			gsm.sideCaptions = side;
			cc.sideCaptions = side;
			levels.sideCaptionsController = side;
			special.sideCaptionsController = side;
			stats.overallStats.sideCaptionsController = side;

			var centerGo = Obj("CenterCaptions", hud.transform);
			var center = Add<CenterCaptionsController>(centerGo);
			var centerPanel = Obj("CenterPanel", centerGo.transform);
			center.centerText = Text("center text", centerPanel.transform, "");
			center.centerTextLine1 = Text("center line 1", centerPanel.transform, "", 0, 0.5f);
			center.centerTextLine2 = Text("center line 2", centerPanel.transform, "", 0, -0.5f);
			// The centre panel fades its background and three texts at speed 4 and shows for 2.
			center.centerPanel = Fader(centerPanel, 4, Look(Obj("center background", centerPanel.transform)), center.centerText, center.centerTextLine1, center.centerTextLine2);
			center.howLong = 2;
			levels.centerCaptionsController = center;

			var damage = Add<DamagePanelController>(Obj("DamagePanel", hud.transform));
			damage.damageMaterial = new Material("damage");
			TriDeGuiElementPos DamageSide(string name, Positions pos)
			{
				var go = Obj(name, damage.transform);
				// Both sides share the panel's damage material; their renderer is added directly,
				// not through Look.
				Add<Renderer>(go).sharedMaterial = damage.damageMaterial;
				Add<AwesomeActivator>(go);
				var p = Add<TriDeGuiElementPos>(go);
				p.onScreenPos = pos;
				return p;
			}
			damage.damageLeft = DamageSide("DamageLeft", Positions.leftCenter);
			damage.damageRight = DamageSide("DamageRight", Positions.rightCenter);
			damage.fadeSpeed = 4;
			gsm.damagePanelController = damage;
			cc.damagePanelController = damage;

			TriDeButton SpecialButton(string id, string caption, float x, GameStates state)
			{
				// A special button sits at y -8 on the HUD and reports to the craft object. Its
				// lit object is a child.
				var b = Button(id, hud.transform, x, -8, caption, craft.transform);
				var d = Add<DashSlomoButtonController>(b.gameObject);
				d.gameStateManager = gsm;
				d.stateWhenActive = state;
				d.activeButton = Obj(id + " lit", b.transform).transform;
				return b;
			}
			ssm.dashButton = SpecialButton("dash", "dash", 12, GameStates.dash);
			ssm.slomoButton = SpecialButton("slomo", "focus", -12, GameStates.slomo);
			// The alternatives reuse the main buttons' ids and are moved up to y -5.
			ssm.dashAlternative = SpecialButton("dash", "dash", 12, GameStates.dash);
			ssm.slomoAlternative = SpecialButton("slomo", "focus", -12, GameStates.slomo);
			ssm.dashAlternative.transform.localPosition = new Vector3(12, -5, 0);
			ssm.slomoAlternative.transform.localPosition = new Vector3(-12, -5, 0);

			touch.iconLeftActive = Obj("touch left", hud.transform, -13, 0).transform;
			touch.iconLeftOver = Obj("touch left lit", hud.transform, -13, 0).transform;
			touch.iconRightActive = Obj("touch right", hud.transform, 13, 0).transform;
			touch.iconRightOver = Obj("touch right lit", hud.transform, 13, 0).transform;
			// The touch zones leave 15% free at the top and the bottom.
			touch.marginTopPercent = touch.marginBottomPercent = 15;
			touch.damping = 4;

			// The slider of the slide scheme spans the screen's bottom.
			var sliderGo = Obj("Slider", null, 0, -6.125f, -6);
			// The slider is 30 wide at y -6.125.
			Add<BoxCollider>(sliderGo).size = new Vector3(30, 2, 0.2f);
			var slider = Add<SlideController>(sliderGo);
			slider.settingsManager = settings;
			slider.stick = Obj("stick", sliderGo.transform).transform;
			slider.springDamping = 5;
			slideMovement.slideController = slider;

			// The panels.
			var ingame = Add<IngameMenuManager>(Obj("IngameMenu"));
			ingame.gameStateManager = gsm;
			ingame.musicPlayer = music;
			ingame.externalManagerIngame = ext;
			ingame.settingsManager = settings;
			Button("pause", hud.transform, 13, 8, "pause", ingame);
			var skipGo = Obj("SkipPanel", hud.transform);
			// The skip panel appears only in the start state.
			var skipPanel = Panel(skipGo, 0, GameStates.startgame);
			Button("startgame_skip", skipGo.transform, 0, -4, "skip", craft.transform);

			// Built with nulls, so it includes its continue button. It is moved from its own z -6
			// to the panels' origin.
			var loading = MainMenu.Loading(null, null);
			loading.transform.parent = panels.transform;
			loading.transform.localPosition = Vector3.zero;

			var objectivesGo = Obj("ObjectivesPanel", panels.transform);
			// The objectives panel appears at start, in pause and at the end, after 0.5.
			var objectivesPanel = Panel(objectivesGo, 0.5f, GameStates.startgame, GameStates.pause, GameStates.endgame);
			var ui = Add<UIObjectivesController>(objectivesGo);
			var printer = Add<TriDeObjectivesPrinter>(Obj("ObjectivesPrinter", objectivesGo.transform));
			ui.objectivesManager = objectives;
			ui.printer = printer;
			printer.objectivesManager = objectives;
			printer.header = Text("mission", printer.transform, "", 0, 4);
			printer.headerShadow = Text("mission shadow", printer.transform, "", 0.05f, 3.95f);
			printer.objective1Label = Text("objective 1", printer.transform, "", -2, 2);
			printer.objective2Label = Text("objective 2", printer.transform, "", -2, 1);
			printer.objective3Label = Text("objective 3", printer.transform, "", -2, 0);
			printer.objective1Value = Text("progress 1", printer.transform, "", 5, 2);
			printer.objective2Value = Text("progress 2", printer.transform, "", 5, 1);
			printer.objective3Value = Text("progress 3", printer.transform, "", 5, 0);
			Transform Tick(string name, float y)
			{
				var go = Obj(name, printer.transform, -4, y);
				Look(go);
				// Each tick has its own animator whose out position is 1 along -z.
				Panel(go, 0.5f).outPosDelta = new Vector3(0, 0, -1);
				return go.transform;
			}
			printer.objective1Tick = Tick("tick 1", 2);
			printer.objective2Tick = Tick("tick 2", 1);
			printer.objective3Tick = Tick("tick 3", 0);
			printer.rewardLabel = Text("reward", printer.transform, "", 0, -2);

			var summaryGo = Obj("SummaryPanel", panels.transform);
			// The summary panel has no appearing states.
			var summaryPanel = Panel(summaryGo, 0);
			var summary = Add<SummaryController>(summaryGo);
			summary.gameStateManager = gsm;
			summary.score = Text("summary score", summaryGo.transform, "", 0, 4);
			summary.hiScore = Text("summary hi score", summaryGo.transform, "", 0, 3);
			summary.stats = Add<TriDeStatsPrinter>(Text("race stats", summaryGo.transform, "", -2, 1).gameObject);
			summary.stats.statsManager = stats;
			Add<SummarySound>(summaryGo).externalManagerIngame = ext;
			// "restart" and "menu" ids are used by both the summary and the pause menu.
			Button("restart", summaryGo.transform, -5, -6, "race again", ingame);
			Button("menu", summaryGo.transform, 5, -6, "menu", ingame);

			var promptGo = Obj("ContinuePrompt", panels.transform);
			var prompt = Panel(promptGo, 2, GameStates.endgame);
			Text("continue", promptGo.transform, "- press any key -", 0, -8);

			var pauseGo = Obj("PauseMenu", panels.transform);
			var pausePanel = Panel(pauseGo, 0, GameStates.pause);
			Button("restart", pauseGo.transform, -5, -5, "restart", ingame);
			Button("menu", pauseGo.transform, 0, -5, "menu", ingame);
			Button("menu_perks", pauseGo.transform, 5, -5, "get perks", ingame);
			Button("top_scores", pauseGo.transform, 0, -7, "top scores", ext);

			var perksGo = Obj("PerksPanel", hud.transform, 0, 2);
			var perksPanel = Panel(perksGo, 0, GameStates.startgame);
			// The perk buttons all report to the GameManager object.
			Button("repair_on", perksGo.transform, -9, 0, "repair", gm.transform);
			Button("reactor_on", perksGo.transform, -3, 0, "reactor", gm.transform);
			Button("score_on", perksGo.transform, 3, 0, "score", gm.transform);
			Button("head_on", perksGo.transform, 9, 0, "head start", gm.transform);
			perks.perksPanel = perksPanel;
			perks.repairQuant = Text("repair count", perksGo.transform, "", -9, -1);
			perks.reactorQuant = Text("reactor count", perksGo.transform, "", -3, -1);
			perks.scoreQuant = Text("score count", perksGo.transform, "", 3, -1);
			perks.headQuant = Text("head count", perksGo.transform, "", 9, -1);
			perks.activePerkPanel = Obj("ActivePerk", hud.transform, 10, 5).transform;
			perks.activePerkIcon = Obj("ActivePerkIcon", perks.activePerkPanel).transform;
			// The icon gets a MeshFilter; the four meshes are given to the perks manager.
			Add<MeshFilter>(perks.activePerkIcon.gameObject);
			perks.repairMesh = Art<Mesh>("repair");
			perks.reactorMesh = Art<Mesh>("reactor");
			perks.scoreMesh = Art<Mesh>("score");
			perks.headMesh = Art<Mesh>("head");
			perks.specialStatesManager = ssm;
			perks.craftCenterLittleScript = craftCenter;

			controls.objectivesPanel = objectivesPanel;
			controls.summaryPanel = summaryPanel;
			controls.continuePrompt = prompt;

			var darkGo = Obj("DarkFade", panels.transform, 0, 0, 0.5f);
			// The dark fade fades its own renderer at speed 1.
			Fader(darkGo, 1, Look(darkGo));
			var dark = Add<DarkFadeHelper>(darkGo);
			var slomoEffect = Effects<FXSlomoAnimator>("SlomoEffect", craft.transform);
			var oldGo = Obj("DashEffectOld", craft.transform);
			var old = Add<FXDashAnimatorOLD>(oldGo);
			old.component1 = Look(Obj("dash rings", oldGo.transform));
			old.minScalePerc = 90;
			old.maxScalePerc = 110;
			old.scalePercChange = 1;
			old.speed = 1;
			// Twelve listeners; the game state manager holds them in this order.
			gsm.stateChangeListeners = new StateChangeListener[] { objectivesPanel, prompt, pausePanel, perksPanel, skipPanel, achievements, ui, dark,
				magnetTrigger, dashEffect, slomoEffect, old };

			var fps = Obj("FPS", hud.transform, 13, -9);
			Add<GUIText>(fps);
			Add<FPS>(fps);
			Add<Debug>(Text("accelerometer", hud.transform, "", -13, -9).gameObject);
			Add<GarbageCollectManager>(Obj("GarbageCollectManager"));
			Add<TwoDeGUIController>(Obj("TwoDeGUIController")).gameStateManager = gsm;
			var sound = Obj("SoundPlayer");
			Add<AudioSource>(sound);
			Add<SoundPlayer>(sound);
			// GameObject.Find returns only active objects. This needs the LoadingAnimation made by
			// the loading screen earlier in Build.
			Add<MaterialAnimator>(GameObject.Find("LoadingAnimation")).frameDelay = 0.1f;
			Add<SplashBlocker>(Obj("SplashBlocker"));

			// The game state manager alone is last.
			return new Scene { first = new Component[] { music, settings, upgrades }, last = new Component[] { gsm } };
		}

		/// <summary>
		/// Returns the same component so the call can wrap an expression, as the score text does.
		/// </summary>
		static T Corner<T>(T c, Positions pos, float x, float y) where T : Component
		{
			var p = Add<TriDeGuiElementPos>(c.gameObject);
			p.onScreenPos = pos;
			p.offset = new Vector2(x, y);
			return c;
		}

		static void Rates(BastardBirthController b, float minStart, float maxStart, float minEnd, float maxEnd)
		{
			b.minInitialSpawnRate = minStart;
			b.maxInitialSpawnRate = maxStart;
			b.minFinalSpawnRate = minEnd;
			b.maxFinalSpawnRate = maxEnd;
			// Every piece's spawn rate changes by 0.02 per second.
			b.spawnRateChangePerSecond = 0.02f;
		}

		// A piece's template: tag, layer, collider, its way along the track and its effects.
		static T Piece<T>(string name, string tag, int layer, ParticleEmitter effect, GameObject dead, TextMesh text) where T : BastardBirthController
		{
			// Templates are made far off the track at (0, -50, 100).
			var go = Obj(name, null, 0, -50, 100);
			go.tag = tag;
			go.layer = layer;
			Look(go);
			// Every other tag gets a 1.6 by 1 by 0.4 box and discrete positions.
			if (tag == "SmallGoodie") Add<SphereCollider>(go).radius = 0.25f;
			else Add<BoxCollider>(go).size = new Vector3(1.6f, 1, 0.4f);
			var b = Add<T>(go);
			b.moveAlongTrack = Add<MoveAlongTrack>(go);
			b.discretePositions = tag != "SmallGoodie";
			var e = Add<EffectTrigger>(go);
			e.effect = effect;
			e.deadObject = dead;
			e.floatingText = text;
			e.floatingTextOffset = new Vector3(0, 1, 0);
			// Made into a prefab after all components are in place.
			Engine.MakePrefab(go);
			return b;
		}

		static ParticleEmitter Sparkle()
		{
			var go = Obj("Sparkle");
			Look(go);
			var p = Add<ParticleEmitter>(go);
			Add<StopEmittingAfterDelay>(go);
			Engine.MakePrefab(go);
			return p;
		}

		static TextMesh Floating()
		{
			var t = Text("floating text", null, "");
			var f = Add<FloatingTextController>(t.gameObject);
			f.translationDamping = f.rotationDamping = 2;
			f.timeToLive = 1;
			// Floating text moves by (0, 1, 0) and lives 1.
			f.positionChange = new Vector3(0, 1, 0);
			Add<Billboard>(t.gameObject);
			Engine.MakePrefab(t.gameObject);
			return t;
		}

		// A wreck: its pieces fly off when the piece or the craft breaks.
		static GameObject Wreck(string name)
		{
			var go = Obj(name);
			var d = Add<DeadObjectController>(go);
			d.timeToLive = 2;
			d.gameSpeedToCracksSpeedMultiplier = 0.01f;
			d.forceStrength = 5;
			d.multiplyByGameSpeed = true;
			for (int i = 1; i <= 3; i++)
			{
				// Three cracks at local x -1, 0 and 1, each pushed along (i - 2, 1, 1).
				var crack = Obj(name + " crack" + i, go.transform, i - 2);
				Look(crack);
				Add<Rigidbody>(crack);
				Add<DeadPieceController>(crack).forceDirection = new Vector3(i - 2, 1, 1);
			}
			// Children count from 0 in creation order, so child 1 is "crack2", the middle one.
			d.mainCrack = go.transform.GetChild(1);
			Add<AwesomeActivator>(go);
			Engine.MakePrefab(go);
			return go;
		}

		static T Effects<T>(string name, Transform parent) where T : FXDashAnimator
		{
			var go = Obj(name, parent);
			var fx = Add<T>(go);
			var emitter = Obj(name + " particles", go.transform);
			Look(emitter, "_TintColor");
			fx.emitters = new[] { Add<ParticleEmitter>(emitter) };
			// One emitter, faded at speed 2 up to alpha 0.8.
			fx.emittersMaxAlpha = new[] { 0.8f };
			fx.fadeInSpeed = fx.fadeOutSpeed = 2;
			return fx;
		}
	}
}
