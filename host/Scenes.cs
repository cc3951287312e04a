/*
 * Builds the cover, loading, level0 and comic scenes, whose builders Register hands to the scene
 * registry; Camera, MenuForms and Guide are public because Battle builds its scene from them too.
 * Menus follow one pattern: an inactive panel under the ui root, named by its MenuConst id, holds
 * the visuals, and an object of the same name under MenuScripts holds the form script that the
 * panel's buttons tap. MenuForms reads the loaded scene's name and builds only levelup, recharge
 * and dialog outside level0, so Guide must tolerate a missing plane form. Order matters: DialogUp
 * before MenuForms, MenuForms before Guide and before the RestoreBtn lookup.
 */
using UnityEngine;
using static Host.Build;

namespace Host
{
	/// <summary>The scenes cover, loading, level0 and comic, built as the scripts expect them.</summary>
	static class Scenes
	{
		public static void Register()
		{
			Scene.Register("cover", Cover);
			Scene.Register("loading", () => Go("Loading").Add<Loading>());
			Scene.Register("level0", Menu);
			Scene.Register("comic", Comic);
		}

		public static GameObject Camera()
		{
			GameObject cam = Go("Main Camera", tag: "MainCamera");
			Camera c = cam.Add<Camera>();
			// CameraManager gets the Camera component just made on the same object.
			cam.Add<CameraManager>(m => m.mainCamera = c);
			return cam;
		}

		static void Cover()
		{
			Camera();
			Go("Payback").Add<Payback>();
			GameObject cover = Go("Cover");
			cover.Add<CoverManager>(m =>
			{
				m.touchAnim = Go("TouchToStart", cover.transform, active: false);
				m.music = Go("Music", cover.transform);
				m.music.Sound();
				m.musicIn = Go("MusicIn", cover.transform);
				m.musicIn.Sound();
				m.logo = Go("Logo", cover.transform, active: false);
			});
			// intro is the default clip, so it plays on activation and raises AnimEnd after 2 s.
			cover.Anim("intro", ("intro", Clip().Event(2f, "AnimEnd")));
		}

		static void Comic()
		{
			GameObject comic = Go("Comic");
			comic.Add<Comic>();
			Go("CloseComic", comic.transform).Tap(comic, "CloseComic");
		}

		/// <summary>The menu scene: MenuManager's panels, the forms under MenuScripts, the tutorial and the daily prize.</summary>
		static void Menu()
		{
			Camera().Add<VolumeManager>();
			Go("Payback").Add<Payback>();
			Transform up = Go("up").transform, ui = Go("ui").transform, down = Go("down").transform;
			// Creates DialogUp, which Dialog in MenuForms looks up under up.
			MenuRoots(up, ui, down);
			Transform ms = Go("MenuScripts", tag: "MenuScripts").transform;
			MenuForms(ms, ui, up);
			// The section panel and its form object share the MENU_SECTION name, under ui and
			// MenuScripts.
			Transform sections = Go(MenuConst.MENU_SECTION, ui, active: false).transform;
			Go("SectionsTitle", up, active: false);
			Go("SectionsBar", down, active: false);
			GameObject sectionForm = Go(MenuConst.MENU_SECTION, ms);
			SectionForm sf = sectionForm.Add<SectionForm>();
			sf.startGameAnim = Go("StartGame", sections).Tap(sectionForm, "startGame");
			// The hidden lock sprite taps the same startGame handler as the start button.
			sf.lockAnim = Sprite("Lock", sections, "lock", false).gameObject.Tap(sectionForm, "startGame");
			foreach (string button in new[] { "next", "previous", "gotoLevelup", "gotoPlane", "gotoSetting", "gotoSoccer", "gotoHelp" })
				Go(button, sections).Tap(sectionForm, button);
			// The settings panel exists only because MenuForms ran first in level0; FindChild on a
			// missing child would give null and the chained call would throw.
			ui.FindChild(MenuConst.MENU_SETTING).FindChild("RestoreBtn").gameObject.Tap(sectionForm, "Restore");
			GameObject bossInfo = Go("BossInfo", sections);
			bossInfo.Add<UIAnim>();
			// No default clip, so the clip keyed 0 plays only when started, raising echoBossInfo
			// at 0.3 s.
			bossInfo.Anim(null, ("0", Clip().Event(0.3f, "echoBossInfo")));
			sf.bossInfo = bossInfo;
			sf.bossInfoLabel = Label("BossInfoLabel", bossInfo.transform);
			// A disabled label is left out of Show's listing.
			sf.bossInfoLabel.enabled = false;
			sf.monsterStars = Stars("MonsterStars", sections);
			sf.playerStars = Stars("PlayerStars", sections);
			sf.wlabel = Label("WLabel", sections);
			sf.cLabel = Label("CLabel", sections);
			sf.sectionSprite = Sprite("SectionSprite", sections);
			sf.planeSprite = Sprite("PlaneSprite", sections);
			sf.planeName = Label("PlaneName", sections);
			sf.clipPanels = new[] { Bar("PowerLinePanel", sections, 200), Bar("HpPanel", sections, 200), Bar("AtkPanel", sections, 200), Bar("StarPanel", sections, 200) };
			sf.activeAnim = Go("ActiveAnim", sections, active: false);
			sf.activeUI = Go("ActiveUI", sections, active: false);
			sf.activeLabel = Label("ActiveLabel", sf.activeUI.transform);
			Go("ActiveGame", sf.activeUI.transform).Tap(sectionForm, "ActiveGame");
			Go("CancelActive", sf.activeUI.transform).Tap(sectionForm, "CancelActive");
			Guide(ms);
			GameObject money = Go("MoneyBar");
			Label("Money", money.transform);
			money.Add<MoneyScript>();
			GameObject prizePanel = Go("PrizePanel");
			GameObject prize = Go("Prize", prizePanel.transform);
			for (int i = 1; i <= 7; i++) Sprite("Sprite" + i, prize.transform, "day" + i, false);
			prize.Add<PrizeScript>(p => p.label = Label("PrizeLabel", prize.transform));
			Go("getPrize", prize.transform).Tap(prize, "getPrize");
			GameObject menu = Go("MenuManager");
			// Tap only stores the target object, so wiring Pay to MenuManager's object before its
			// component is added works.
			Go("Pay", money.transform).Tap(menu, "Pay");
			menu.Sound();
			menu.Add<MenuManager>(m =>
			{
				m.loading = new AudioClip();
				m.up = up;
				m.ui = ui;
				m.down = down;
				// The change animation sits under its own ChangeLayer root; its clip keyed 0
				// raises changeMenu at 0.2 s.
				m.changeAnim = Go("Change", Go("ChangeLayer").transform);
				m.changeAnim.Add<UIAnim>();
				m.changeAnim.Anim(null, ("0", Clip().Event(0.2f, "changeMenu")));
			});
		}

		/// <summary>The MenuManager roots; their children carry the menu ids in their names.</summary>
		static void MenuRoots(Transform up, Transform ui, Transform down)
		{
			Go("DialogUp", up, active: false);
		}

		/// <summary>The forms that work in both menu scenes: Levelup, Recharge and Dialog (battle opens them too).</summary>
		public static void MenuForms(Transform ms, Transform ui, Transform up)
		{
			// Any scene other than level0 counts as battle, so level1 gets the InBattle handlers
			// and the shorter form set.
			bool battle = Application.loadedLevelName != "level0";
			Transform lv = Go(MenuConst.MENU_LEVELUP, ui, active: false).transform;
			GameObject levelup = Go(MenuConst.MENU_LEVELUP, ms);
			Go("bodyLevelup", lv).Tap(levelup, "bodyLevelup");
			Go("wingmanLevelup", lv).Tap(levelup, "wingmanLevelup");
			Go("back", lv).Tap(levelup, battle ? "backInBattle" : "back");
			Go("gotoRechange", lv).Tap(levelup, battle ? "gotoRechangeInBattle" : "gotoRechange");
			levelup.Add<LevelupForm>(f =>
			{
				f.bodyCostLabel = Label("BodyCost", lv);
				f.wingCostLabel = Label("WingCost", lv);
				f.nextclevel = Label("NextCLevel", lv);
				f.nextwlevel = Label("NextWLevel", lv);
				f.stars = Stars("Stars", lv);
			});
			Transform pay = Go(MenuConst.MENU_PAY, ui, active: false).transform;
			GameObject panel = Go("RechargePanel", pay);
			// Each of the five boxes repeats the same child names, so they are told apart only by
			// their parent box.
			for (int i = 1; i <= 5; i++)
			{
				Transform box = Go("rechargeBox" + i, panel.transform).transform;
				Label("GameMoneyLabel", box);
				Label("RMBLabel", box);
				Go("Button", box);
				Label("Label", box);
			}
			GameObject recharge = Go(MenuConst.MENU_PAY, ms);
			recharge.Add<RechargeManager>(r =>
			{
				r.rechargePanel = panel;
				// Waiting has no parent and starts hidden.
				r.pre = Go("Waiting", active: false);
			});
			Transform dlg = Go("Dialog", ui, active: false).transform;
			GameObject dialog = Go("Dialog", ms);
			dialog.Add<Dialog>(d =>
			{
				d.up = up.FindChild("DialogUp").gameObject;
				d.ui = dlg.gameObject;
				d.label = Label("DialogLabel", dlg).gameObject;
				// The single and the paired ensure buttons send the same ensure handler.
				d.singleEnsureBtn = Go("SingleEnsureBtn", dlg).Tap(dialog, "ensure");
				d.ensureBtn = Go("EnsureBtn", dlg).Tap(dialog, "ensure");
				d.cancelBtn = Go("CancelBtn", dlg).Tap(dialog, "cancel");
				d.riseSprite = Sprite("RiseSprite", dlg);
				d.exitSprite = Go("ExitSprite", dlg);
			});
			// Battle stops here: the pay panel's back goes to the recharge form, while in level0
			// it goes to SettingForm's back below.
			if (battle)
			{
				Go("back", pay).Tap(recharge, "backInBattle");
				return;
			}
			Transform soccer = Go(MenuConst.MENU_SOCCER, ui, active: false).transform;
			Go(MenuConst.MENU_SOCCER, ms).Add<SoccerForm>(f =>
			{
				f.killLabel = Label("KillLabel", soccer).gameObject;
				f.soccerLabel = Label("SoccerLabel", soccer).gameObject;
				f.guid = Go("Grades", soccer);
				for (int i = 1; i <= 6; i++)
				{
					Transform row = Go("Row" + i, f.guid.transform).transform;
					Label("SectionLabel", row);
					Label("SoccerLabel", row);
					Sprite("Sprite (wu-s)", row);
				}
			});
			Transform setting = Go(MenuConst.MENU_SETTING, ui, active: false).transform;
			GameObject settingForm = Go(MenuConst.MENU_SETTING, ms);
			// One SettingForm back handler serves the settings, soccer and pay panels.
			foreach (Transform panelWithBack in new[] { setting, soccer, pay })
				Go("back", panelWithBack).Tap(settingForm, "back");
			settingForm.Add<SettingForm>(f =>
			{
				f.soundSlider = Go("SoundSlider", setting);
				// Each slider reports to settingForm through the handler named in functionName.
				f.soundSlider.Add<UISlider>(s => { s.eventReceiver = settingForm; s.functionName = "SoundValueChanged"; });
				f.musicSlider = Go("MusicSlider", setting);
				f.musicSlider.Add<UISlider>(s => { s.eventReceiver = settingForm; s.functionName = "MusicValueChanged"; });
				f.restoreBtn = Go("RestoreBtn", setting);
			});
			Transform help = Go(MenuConst.MENU_HELP, ui, active: false).transform;
			Label("HelpText", help, "拖动或方向键移动战机，自动射击");
			Go("back", help).Tap(settingForm, "back");
			// The help panel's back is wired to SettingForm; its own script object carries only
			// FormInit.
			Go(MenuConst.MENU_HELP, ms).Add<FormInit>();
			Transform plane = Go(MenuConst.MENU_PLANE, ui, active: false).transform;
			GameObject planeForm = Go(MenuConst.MENU_PLANE, ms);
			foreach (string button in new[] { "next", "previous", "buy", "back", "gotoRechange" })
				Go(button, plane).Tap(planeForm, button);
			planeForm.Add<PlaneForm>(f =>
			{
				f.animLabel = Label("AnimLabel", plane).gameObject;
				f.descLabel = Label("DescLabel", plane).gameObject;
				f.buttonLabel = Label("ButtonLabel", plane).gameObject;
				f.CLabel = Label("CLabel", plane);
				f.WLabel = Label("WLabel", plane);
				f.stars = Stars("Stars", plane);
			});
			Transform shop = Go(MenuConst.MENU_SHOP, ui, active: false).transform;
			GameObject shopForm = Go(MenuConst.MENU_SHOP, ms);
			foreach (string button in new[] { "startGame", "gotoRechange" })
				Go(button, shop).Tap(shopForm, button);
			shopForm.Add<ShopManager>(f =>
			{
				// Slots 0 to 2 hold the boxes and slot 3 the back button; itemBox2 is the third
				// box.
				f.objects = new GameObject[4];
				for (int i = 0; i < 3; i++)
				{
					// Boxes sit at x = -2 + 2i, giving -2, 0 and 2, and tap buyItem0 to buyItem2.
					GameObject box = Go("Box" + (i + 1), shop, x: -2 + 2 * i).Tap(shopForm, "buyItem" + i);
					Label("costLabel", box.transform);
					Label("nameLabel", box.transform);
					Label("descLabel", box.transform);
					// The third argument is the tag, ItemAnim1 to ItemAnim3.
					Go("Icon", box.transform, "ItemAnim" + (i + 1));
					f.objects[i] = box;
				}
				f.objects[3] = Go("BackButton", shop).Tap(shopForm, "back");
				f.itemBox2 = f.objects[2];
			});
		}

		/// <summary>GuidManager with its guide panels; the buttons are named as Xml/guid's objects.</summary>
		public static void Guide(Transform ms)
		{
			GameObject guid = Go("Guide", active: false), upGuid = Go("GuideUp", active: false);
			Go("BlackBg", guid.transform);
			Go("BlackBg", upGuid.transform);
			GameObject show = Go("showDialog", guid.transform, active: false);
			GameObject text = Label("textLabel", show.transform).gameObject;
			text.Add<DialogLabel>();
			string[] buttons = { "gotoLevelup", "bodyLevelup", "back", "gotoPlane", "next", "startGame", "shopStart", "useSkill" };
			// The buttons are created first and then found by name to be wired, each tapping the
			// GuidManager handler of its own name.
			foreach (string button in buttons) Go(button, guid.transform, active: false);
			GameObject manager = Go("GuidManager");
			foreach (string button in buttons) guid.transform.FindChild(button).gameObject.Tap(manager, button);
			show.Tap(manager, "touchDialog");
			manager.Add<GuidManager>(g =>
			{
				// This FindChild has no null check, so MenuForms must have built the levelup form
				// under ms.
				g.levelup = ms.FindChild(MenuConst.MENU_LEVELUP).gameObject;
				// In battle no plane form exists, so plane stays null.
				g.plane = ms.FindChild(MenuConst.MENU_PLANE)?.gameObject;
				g.guid = guid;
				g.upGuid = upGuid;
				g.textLabel = text;
				g.showDialog = show;
				g.dialog1 = Go("dialog1", guid.transform, active: false);
				g.dialog2 = Go("dialog2", guid.transform, active: false);
				g.dialog3 = Go("dialog3", guid.transform, active: false);
			});
		}
	}
}
