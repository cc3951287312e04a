/*
 * Runs the title, menu, shop, hangar, settings, recharge and tutorial flows through the Play
 * harness and checks scene changes, panel visibility, labels and saved values. Tests build a scene
 * with Play.Menu or with new Play on a named scene. Some pass a temporary prefs file, so a second
 * Play reads what the first one saved. Steps given to Do run in order, and PayUnity.PayNext makes
 * the next billing succeed. Without it, the tests expect real-money purchases to change nothing.
 */
using System.IO;
using com.ast.plane;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Title_waits_for_the_intro_then_a_key_shows_a_new_player_the_comic_once_and_goes_to_the_menu()
	{
		string prefs = Path.GetTempFileName();
		// A Space press one second in is too early, so the scene stays on cover; a later press
		// goes to loading, and then to the comic for a new player.
		var play = new Play("cover", prefs: prefs).Do("wait 1", "key Space", "wait 1.5");
		Assert.Equal("cover", Application.loadedLevelName);
		play.Do("wait 1", "key Space", "wait 0.2");
		Assert.Equal("loading", Application.loadedLevelName);
		play.Do("wait 1");
		Assert.Equal("comic", Application.loadedLevelName);
		play.Do("click Comic/CloseComic", "wait 1");
		Assert.Equal("level0", Application.loadedLevelName);
		// Closing the comic lands on level0 and stores comicPlayed, so a second run on the same
		// prefs file goes straight to level0.
		Assert.Equal(1, PlayerPrefs.GetInt("comicPlayed", 0));
		// Reaching the menu is expected to have loaded six pay products and a revive cost of 650.
		Assert.Equal(6, RechargeManager.payList.Count);
		Assert.Equal(650f, RechargeManager.getRiseMoney());
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("Sections", MenuManager.openMenu);
		new Play("cover", prefs: prefs).Do("wait 2.5", "key Space", "wait 1.5");
		Assert.Equal("level0", Application.loadedLevelName);
	}

	[Fact]
	public void The_device_sound_switch_silences_the_game()
	{
		PayUnity.musicEnabled = false;
		// The static sound switch is reset in finally, so a failed start does not leave later
		// tests silent.
		try { new Play("cover").Do("wait 0.1"); }
		finally { PayUnity.musicEnabled = true; }
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0f, Play.GM.music);
	}

	[Fact]
	public void Menus_switch_panels_and_init_their_forms()
	{
		Play.Menu().Do("click ui/Sections/gotoSoccer", "wait 0.5");
		Assert.True(Play.Active("ui/Soccer"));
		Assert.False(Play.Active("ui/Sections"));
		Assert.Equal("Soccer", MenuManager.openMenu);
		Assert.Equal("999", Play.Text("ui/Soccer/KillLabel"));
		Assert.Equal("SSS", Play.Text("ui/Soccer/Grades/Row1/SoccerLabel"));
		Assert.Equal("s", Play.Find<UISprite>("ui/Soccer/Grades/Row4/Sprite (wu-s)").spriteName);
		Assert.Equal("wu-s", Play.Find<UISprite>("ui/Soccer/Grades/Row6/Sprite (wu-s)").spriteName);
		// A fresh level0 scene checks that Help opens while Soccer stays hidden.
		new Play("level0").Do("wait 0.5", "click ui/Sections/gotoHelp", "wait 0.5");
		Assert.True(Play.Active("ui/Help/HelpText"));
		Assert.False(Play.Active("ui/Soccer"));
	}

	[Fact]
	public void Menu_panels_match_the_menu_id_by_substring()
	{
		var play = Play.Menu();
		// An object named with both menu ids stays shown for Shop and for Sections and is hidden
		// for Levelup, because panels match the open menu id by substring.
		var both = new GameObject("ShopSections");
		both.transform.parent = GameObject.Find("ui").transform;
		play.Do("click ui/Sections/StartGame", "wait 0.5");
		Assert.True(both.activeSelf);
		play.Do("click ui/Shop/BackButton", "wait 0.5");
		Assert.True(both.activeSelf);
		play.Do("click ui/Sections/gotoLevelup", "wait 0.5");
		Assert.False(both.activeSelf);
	}

	[Fact]
	public void Level_select_wraps_shows_the_boss_and_keeps_level_two_locked_while_unpaid()
	{
		var play = Play.Menu();
		Play.GM.maxLevel = 3;
		UIPanel hpBar = Play.Find<UIPanel>("ui/Sections/HpPanel");
		// The clip range is set by hand, so the check shows that changing level keeps its height
		// at 30.
		hpBar.clipRange = new Vector4(0, 0, 200, 30);
		play.Do("click ui/Sections/next", "wait 0.5");
		Assert.Equal(2, Play.GM.currentLevel);
		Assert.Equal(30f, hpBar.clipRange.w);
		Assert.Equal("activegame", Play.Find<UISprite>("ui/Sections/Lock").spriteName);
		Assert.False(Play.Active("ui/Sections/StartGame"));
		Assert.NotNull(GameObject.Find("Boss2(Clone)"));
		Assert.Equal("第二关：陨石地带", Play.Text("ui/Sections/BossInfo/BossInfoLabel"));
		// With maxLevel 3, next goes 2 → 3 → 1, and previous from 1 wraps round to 3.
		play.Do("click ui/Sections/next", "click ui/Sections/next");
		Assert.Equal(1, Play.GM.currentLevel);
		play.Do("click ui/Sections/previous");
		Assert.Equal(3, Play.GM.currentLevel);
		play.Do("click ui/Sections/previous", "click ui/Sections/Lock");
		Assert.Equal("花费8元解锁游戏", Play.Text("ui/Sections/ActiveUI/ActiveLabel"));
		// An activation without a paid billing leaves active at 0 and plane 2 missing, and the
		// activation panel stays open.
		play.Do("click ui/Sections/ActiveUI/ActiveGame", "wait 0.1");
		Assert.Equal(0, Play.GM.active);
		Assert.False(Play.GM.characters.ContainsKey("2"));
		Assert.True(Play.Active("ui/Sections/ActiveUI"));
	}

	[Fact]
	public void A_paid_activation_unlocks_level_two_and_adds_plane_two_and_restore_brings_it_back()
	{
		var play = Play.Menu().Do("click ui/Sections/next");
		Play.GM.maxLevel = 2;
		play.Do("click ui/Sections/next", "click ui/Sections/Lock");
		PayUnity.PayNext();
		play.Do("click ui/Sections/ActiveUI/ActiveGame", "wait 0.1");
		Assert.Equal(1, Play.GM.active);
		// A paid activation sets active to 1, adds 1000 to the starting 1500 and grants plane 2.
		Assert.Equal(2500, Play.GM.money);
		Assert.True(Play.GM.characters.ContainsKey("2"));
		Assert.False(Play.Active("ui/Sections/ActiveUI"));
		Assert.True(Play.Active("ui/Sections/StartGame"));
		// active is cleared by hand so that the restore button, which is switched on directly, has
		// something to bring back.
		Play.GM.active = 0;
		play.Do("click ui/Sections/gotoSetting", "wait 0.5");
		Play.Find<SettingForm>("MenuScripts/Setting").restoreBtn.SetActive(true);
		play.Do("click ui/Setting/RestoreBtn", "wait 0.1");
		Assert.Equal(1, Play.GM.active);
		Assert.False(RechargeManager.pre_static.activeSelf);
	}

	[Fact]
	public void Start_game_checks_the_power_against_the_level_stars()
	{
		var play = Play.Menu();
		Play.GM.maxLevel = 2;
		Play.GM.active = 1;
		// Level 2 asks for more power than the default ship has. Cancelling the warning leads to
		// the shop and Ensure leads to level-up, while level 1 goes straight to the shop.
		play.Do("click ui/Sections/next", "click ui/Sections/StartGame");
		Assert.Equal("战力不足，升级战机", Play.Text("ui/Dialog/DialogLabel"));
		play.Do("click ui/Dialog/CancelBtn", "wait 0.5");
		Assert.Equal("Shop", MenuManager.openMenu);
		play.Do("click ui/Shop/BackButton", "wait 0.5", "click ui/Sections/StartGame", "click ui/Dialog/EnsureBtn", "wait 0.5");
		Assert.Equal("Levelup", MenuManager.openMenu);
		Play.GM.currentLevel = 1;
		play.Do("click ui/Levelup/back", "wait 0.5", "click ui/Sections/StartGame", "wait 0.5");
		Assert.Equal("Shop", MenuManager.openMenu);
	}

	[Fact]
	public void Upgrade_spends_money_and_stops_at_the_max_or_short_of_money()
	{
		var play = Play.Menu();
		PlayerControl.stopFire = true;
		play.Do("click ui/Sections/gotoLevelup", "wait 0.5", "click ui/Levelup/bodyLevelup", "wait 0.1");
		Assert.Equal(-0.787f, GameObject.Find("player1(Clone)").transform.position.y, 3);
		// One body upgrade costs 100, leaving 1400, and refreshes the cost, next-level and money
		// labels.
		Assert.Equal(1400, Play.GM.money);
		Assert.Equal(2, Play.GM.getCurrentPlayerSave().cStgLevel);
		Assert.Equal("花费200", Play.Text("ui/Levelup/BodyCost"));
		Assert.Equal("Lv.2", Play.Text("ui/Levelup/NextCLevel"));
		Assert.Equal("1400", Play.Text("MoneyBar/Money"));
		// At body level 5 the upgrade shows a max-level dialog with only the single button. With
		// money at 10, the wingman upgrade opens a recharge offer instead, and wStgLevel stays at
		// 1.
		Play.GM.getCurrentPlayerSave().cStgLevel = 5;
		play.Do("click ui/Levelup/bodyLevelup");
		Assert.Equal("已强化满级", Play.Text("ui/Dialog/DialogLabel"));
		Assert.False(Play.Active("ui/Dialog/CancelBtn"));
		Play.GM.money = 10;
		play.Do("click ui/Dialog/SingleEnsureBtn", "click ui/Levelup/wingmanLevelup");
		Assert.Equal("花费6元直接获得700星钻", Play.Text("ui/Dialog/DialogLabel"));
		Assert.Equal(1, Play.GM.getCurrentPlayerSave().wStgLevel);
	}

	[Fact]
	public void Hangar_browses_buys_and_equips_planes()
	{
		var play = Play.Menu().Do("click ui/Sections/gotoPlane", "wait 0.5");
		Assert.Equal("已装备", Play.Text("ui/Plane/ButtonLabel"));
		Assert.NotNull(GameObject.Find("1hao(Clone)"));
		play.Do("wait 1");
		// After a second the hangar preview has fired, so bulletList holds at least one bullet
		// tagged winmanbullet.
		Assert.Contains(Play.GM.bulletList.ToArray(), b => ((GameObject)b).tag == "winmanbullet");
		play.Do("click ui/Plane/next");
		Assert.Equal("重型战机，追踪火力", Play.Text("ui/Plane/DescLabel"));
		Assert.Equal("花费1200", Play.Text("ui/Plane/ButtonLabel"));
		// Plane 2 costs 1200, leaving 300, and is equipped when bought; choosing the owned plane 1
		// again costs nothing.
		play.Do("click ui/Plane/buy");
		Assert.Equal(300, Play.GM.money);
		Assert.Equal("2", Play.GM.selectPlayerId);
		Assert.Equal("已装备", Play.Text("ui/Plane/ButtonLabel"));
		play.Do("click ui/Plane/previous");
		Assert.Equal("选择", Play.Text("ui/Plane/ButtonLabel"));
		play.Do("click ui/Plane/buy");
		Assert.Equal(("1", 300), (Play.GM.selectPlayerId, Play.GM.money));
	}

	[Fact]
	public void Hangar_short_of_money_offers_a_recharge_and_buys_nothing()
	{
		var play = Play.Menu().Do("click ui/Sections/gotoPlane", "wait 0.5", "click ui/Plane/next");
		// With 100 money plane 2 cannot be bought, and the recharge offer opens instead.
		Play.GM.money = 100;
		play.Do("click ui/Plane/buy");
		Assert.False(Play.GM.characters.ContainsKey("2"));
		Assert.Equal("花费6元直接获得700星钻", Play.Text("ui/Dialog/DialogLabel"));
	}

	[Fact]
	public void Shop_buys_into_the_pack_and_starts_the_battle()
	{
		var play = Play.Menu().Do("click ui/Sections/StartGame", "wait 0.5");
		Assert.Equal("必杀技X1", Play.Text("ui/Shop/Box1/nameLabel"));
		Assert.Equal("200", Play.Text("ui/Shop/Box2/costLabel"));
		// Buying from Box1 costs 300, leaving 1200, and raises pack item 4 from 1 to 2 along with
		// its label count.
		play.Do("click ui/Shop/Box1");
		Assert.Equal(2, Play.GM.getPackItemCount(4));
		Assert.Equal(1200, Play.GM.money);
		Assert.Equal("必杀技X2", Play.Text("ui/Shop/Box1/nameLabel"));
		Play.GM.money = 0;
		// With no money, Box3 buys nothing and is hidden behind the dialog until it is cancelled.
		play.Do("click ui/Shop/Box3");
		Assert.Equal(0, Play.GM.getPackItemCount(3));
		Assert.False(Play.Active("ui/Shop/Box3"));
		play.Do("click ui/Dialog/CancelBtn");
		Assert.True(Play.Active("ui/Shop/Box3"));
		// Starting from the shop passes through the loading scene before level1.
		play.Do("click ui/Shop/startGame", "wait 0.1");
		Assert.Equal("loading", Application.loadedLevelName);
		play.Do("wait 1");
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void Settings_sliders_set_the_sound_and_the_music_volume()
	{
		// The music slider drives the listener volume and the sound slider drives the saved
		// SoundVolume.
		Play.Menu().Do("click ui/Sections/gotoSetting", "wait 0.5", "slide ui/Setting/MusicSlider 0.3", "slide ui/Setting/SoundSlider 0.6", "wait 0.1");
		Assert.Equal(0.3f, AudioListener.volume, 3);
		Assert.Equal(0.6f, GameDataManager.gameData.SoundVolume, 3);
	}

	[Fact]
	public void Recharge_boxes_come_from_the_product_list_and_only_a_paid_billing_adds_money()
	{
		var play = Play.Menu().Do("click MoneyBar/Pay", "wait 0.5");
		Assert.Equal("200星钻", Play.Text("ui/Recharge/RechargePanel/rechargeBox1/GameMoneyLabel"));
		Assert.Equal("6元", Play.Text("ui/Recharge/RechargePanel/rechargeBox2/RMBLabel"));
		// Box labels come from the product list and no fifth box is shown; the second box adds 700
		// only when the billing is paid.
		Assert.False(Play.Active("ui/Recharge/RechargePanel/rechargeBox5"));
		play.Do("click ui/Recharge/RechargePanel/rechargeBox2/Button1", "wait 0.1");
		Assert.Equal(1500, Play.GM.money);
		PayUnity.PayNext();
		play.Do("click ui/Recharge/RechargePanel/rechargeBox2/Button1", "wait 0.1");
		Assert.Equal(2200, Play.GM.money);
	}

	[Fact]
	public void Daily_prize_pays_once_a_day()
	{
		// A new prefs file makes this the first visit, so the 30 prize is paid, taking money to
		// 1530; a second Play on the same file shows no prize.
		string prefs = Path.GetTempFileName();
		var play = new Play("level0", prefs: prefs).Do("wait 0.1");
		Assert.Equal("奖励30星钻", Play.Text("PrizePanel/Prize/PrizeLabel"));
		play.Do("click PrizePanel/Prize/getPrize");
		Assert.Equal(1530, Play.GM.money);
		Assert.False(Play.Active("PrizePanel"));
		new Play("level0", prefs: prefs).Do("wait 0.1");
		Assert.False(Play.Active("PrizePanel"));
	}

	[Fact]
	public void Tutorial_types_its_dialog_and_the_guided_buttons_advance_and_save_it()
	{
		var play = Play.Menu(tutorial: true).Do("click PrizePanel/Prize/getPrize", "wait 0.6");
		Assert.True(Play.Active("Guide/showDialog"));
		play.Do("wait 0.5");
		// Half a second into typing, the label holds only part of the full line; a click completes
		// it, and three more clicks move guidIndex to 1.
		string typed = Play.Text("Guide/showDialog/textLabel");
		Assert.True(typed.Length > 0 && typed.Length < "欢迎加入星际舰队！".Length);
		play.Do("click Guide/showDialog");
		Assert.Equal("欢迎加入星际舰队！", Play.Text("Guide/showDialog/textLabel"));
		play.Do("click Guide/showDialog", "click Guide/showDialog", "click Guide/showDialog", "wait 0.1");
		Assert.Equal(1, Play.GM.guidIndex);
		Assert.True(Play.Active("Guide/gotoLevelup"));
		play.Do("click Guide/gotoLevelup", "wait 1", "click Guide/bodyLevelup");
		Assert.Equal(2, Play.GM.getCurrentPlayerSave().cStgLevel);
		// The guided level-up and back steps take guidIndex to 4 and save it to PlayerPrefs.
		play.Do("wait 0.1", "click Guide/back", "wait 0.5");
		Assert.Equal(4, Play.GM.guidIndex);
		Assert.Equal(4, PlayerPrefs.GetInt("guidIndex", 0));
	}

	[Fact]
	public void Back_key_saves_and_the_confirmed_exit_quits()
	{
		var play = Play.Menu();
		Play.GM.money = 1234;
		// Escape sets timeScale to 0 and Run returns true. The following wait returns false, and
		// by then a quit has been requested and the changed money written to PlayerPrefs.
		Assert.True(play.Game.Run("key Escape"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(play.Game.Run("wait 0.1"));
		Assert.True(Application.quitRequested);
		Assert.Equal(1234, PlayerPrefs.GetInt("money", 0));
	}
}
