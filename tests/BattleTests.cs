/*
 * Runs battle scenes through the Play harness and checks game state, UI text and scene objects.
 * Each test starts a scene with Play.Battle or Play.Menu, often with monster spawning off. It then
 * passes scripted steps to Do, which runs them in order: waits, clicks, key holds and touches. The
 * asserts then read Play.GM, Play.Player and the managers. Pick-ups are forced with Play.Drop, and
 * monsters or bullets are spawned from prefabs and set up by hand. Money figures in the asserts
 * are worked out from the starting 1500 shown in the kill test.
 */
using System.Linq;
using com.ast.plane;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Returns the dialog label text only while the dialog object is active, so a closed dialog
	/// gives null rather than old text; the revive test relies on this to check that the dialog
	/// closed.
	/// </summary>
	static string Dialog() { return Play.Active("ui/Dialog") ? Play.Text("ui/Dialog/DialogLabel") : null; }

	[Fact]
	public void A_level_is_played_to_the_record_screen_and_unlocks_the_next()
	{
		// The 80-second wait has to outlast every monster group so that the record screen appears.
		// The kill count must then equal the level's total monster count, which gives the top
		// rating of 4.
		var play = Play.Battle().Do("wait 80");
		Assert.True(Play.Active("RecordPanel"));
		Assert.Equal(MonsterManager.count, Play.GM.kill);
		Assert.Equal("4", Play.Text("RecordPanel/Eva"));
		Assert.Equal(Play.GM.kill + "", Play.Text("RecordPanel/Kill"));
		// The score label wraps the number in a colour tag and a closing tag, so the expected text
		// is rebuilt with that markup.
		Assert.Equal("[00ff00]" + Play.GM.soccer + "[-]", Play.Text("RecordPanel/Soccer"));
		// Clearing level 1 raises maxLevel to 2 in memory, and exiting to level0 writes it to
		// PlayerPrefs, which is read back with a default of 1.
		Assert.Equal(2, Play.GM.maxLevel);
		play.Do("click RecordPanel/ExitGame", "wait 1");
		Assert.Equal("level0", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("maxLevel", 1));
	}

	[Fact]
	public void Shots_kill_a_monster_for_money_and_its_drop()
	{
		Play.Battle().Do("wait 1");
		Assert.True(Play.GM.kill >= 1);
		// Each kill adds 10 money and 15 score, so 2 kills give 1520 money and a score of 30.
		Assert.Equal(1500 + 10 * Play.GM.kill, Play.GM.money);
		Assert.Equal(15f * Play.GM.kill, Play.GM.soccer);
		// The drop either still lies on the field or has already been collected, which shows as an
		// ICON_1 entry in giftUses.
		Assert.True(GameObject.Find("ICON_1(Clone)") != null || Play.GM.giftUses.ContainsKey("ICON_1"));
	}

	[Fact]
	public void A_monster_bullet_hurts_the_player_and_the_hp_bar()
	{
		var play = Play.Battle(monsters: false);
		// The monster bullet is spawned on the player and aimed at its transform, so it hits
		// within the first frames.
		var bullet = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Bullets/mbullet_01"), Play.Player.transform.position, Quaternion.identity);
		bullet.GetComponent<MonsterBullet>().initBullet(0, 0, 0, 0, new float[1], 3, Play.Player.transform, "monsterbullet", 1, new int[1], Vector2.zero);
		play.Do("wait 0.1");
		// The hit leaves 17 hp and destroys the bullet; Unity's overloaded == makes a destroyed
		// object compare equal to null.
		Assert.Equal(17f, Play.Player.hp);
		Assert.True(bullet == null);
		// The bar size is ten per hp point, so 17 hp gives 170; half a second later the panel clip
		// range has moved to the same width.
		Assert.Equal(170, BattleManager.instance.clip.size);
		play.Do("wait 0.5");
		Assert.Equal((170f, 200f), (BattleManager.instance.clip.panel.clipRange.z, BattleManager.instance.clip.panel.clipRange.w));
	}

	[Fact]
	public void Each_pick_up_takes_effect_and_wears_off()
	{
		var play = Play.Battle(monsters: false);
		// Six pick-ups are dropped at once, and every effect checked below is expected within the
		// next 0.1 seconds.
		Play.Drop("1");
		Play.Drop("2");
		Play.Drop("5");
		Play.Drop("6");
		Play.Drop("7");
		Play.Drop("8");
		play.Do("wait 0.1");
		Assert.Equal(30f, Play.GM.soccer);
		Assert.Equal((1, 1), (Play.Player.clevel, Play.Player.wlevel));
		Assert.Equal(1, Play.GM.getTempItemCount(2));
		Assert.Equal(1, Play.GM.getTempItemCount(4));
		Assert.Equal(1, Play.Player.isMagic);
		Assert.True(Play.Player.isSuperBullet);
		Assert.NotNull(GameObject.Find("bullet1_09(Clone)"));
		Assert.True(Play.Active("GamePanel/CDPanel/ICON_1"));
		// The effects expire in stages: the super bullet and its beam object by 6.6 seconds, magic
		// by 8.6, and the level boosts by 10.6, after which giftUses is empty.
		play.Do("wait 6.5");
		Assert.False(Play.Player.isSuperBullet);
		Assert.Null(GameObject.Find("bullet1_09(Clone)"));
		play.Do("wait 2");
		Assert.Equal(0, Play.Player.isMagic);
		play.Do("wait 2");
		Assert.Equal((0, 0), (Play.Player.clevel, Play.Player.wlevel));
		Assert.Empty(Play.GM.giftUses);
	}

	[Fact]
	public void A_magnet_draws_pick_ups_to_the_player()
	{
		var play = Play.Battle(monsters: false);
		// Pick-up 6 is collected first so that its effect is running when the star is moved out to
		// (2.5, 3); within 1.5 seconds the star must be collected and raise clevel.
		Play.Drop("6");
		play.Do("wait 0.1");
		GameObject star = Play.Drop("2");
		star.transform.position = new Vector3(2.5f, 3f, 0);
		play.Do("wait 1.5");
		Assert.True(star == null);
		Assert.Equal(1, Play.Player.clevel);
	}

	[Fact]
	public void The_skill_spends_temp_then_pack_stock_and_offers_to_buy_without()
	{
		var play = Play.Battle(monsters: false);
		// After one temp skill item is added, the first use spends it and keeps the single pack
		// item. The second use spends the pack item. The third, with neither left, opens a
		// purchase dialog and pauses the game.
		Play.GM.addTempItem(4);
		play.Do("click GamePanel/useSkill");
		Assert.True(Play.Player.isSkill);
		Assert.Equal((0, 1), (Play.GM.getTempItemCount(4), Play.GM.getPackItemCount(4)));
		play.Do("wait 2");
		Assert.False(Play.Player.isSkill);
		Assert.False(Play.Player.outOfcontrol);
		// After 2 seconds the skill has ended, control is back and its effect object is gone.
		Assert.Null(GameObject.Find("101(Clone)"));
		play.Do("click GamePanel/useSkill", "wait 2");
		Assert.Equal(0, Play.GM.getPackItemCount(4));
		play.Do("click GamePanel/useSkill");
		Assert.Equal("消耗600星钻释放全屏技能", Dialog());
		Assert.True(Play.GM.timeStop);
		play.Do("click ui/Dialog/EnsureBtn");
		// Confirming takes 600 from 1500, leaving 900, starts the skill and clears timeStop.
		Assert.Equal(900, Play.GM.money);
		Assert.True(Play.Player.isSkill);
		Assert.False(Play.GM.timeStop);
	}

	[Fact]
	public void The_shield_uses_a_pack_item_and_offers_to_buy_without()
	{
		// The pack holds one shield item, and the first click uses it up; the shield is off within
		// 5.5 seconds and its object is destroyed.
		var play = Play.Battle(monsters: false).Do("click GamePanel/LoadDef");
		Assert.True(Play.Player.isDef);
		Assert.NotNull(Play.Player.defObject);
		Assert.Equal(0, Play.GM.getPackItemCount(2));
		play.Do("wait 5.5");
		Assert.False(Play.Player.isDef);
		Assert.Null(GameObject.Find("HUDUN(Clone)"));
		play.Do("click GamePanel/LoadDef");
		Assert.Equal("消耗650星钻立即获得超级护盾", Dialog());
		// With no item left, the second click opens the purchase dialog and sets openBprotect;
		// cancelling must still clear the pause.
		Assert.True(Play.GM.openBprotect);
		play.Do("click ui/Dialog/CancelBtn");
		Assert.False(Play.GM.timeStop);
	}

	[Fact]
	public void Blood_is_bought_with_money()
	{
		var play = Play.Battle(monsters: false);
		// hp is lowered to 10 and given half a second so the bar settles. The purchase then adds 4
		// hp for 300, and the bar shows 140, which is ten per hp point.
		Play.Player.hp = 10;
		play.Do("wait 0.5", "click GamePanel/addBlood");
		Assert.Equal("消耗300星钻恢复生命", Dialog());
		play.Do("click ui/Dialog/EnsureBtn");
		Assert.Equal(14f, Play.Player.hp);
		Assert.Equal(1200, Play.GM.money);
		play.Do("wait 0.5");
		Assert.Equal(140f, BattleManager.instance.clip.panel.clipRange.z);
	}

	[Fact]
	public void Pause_resume_and_exit_to_the_menu()
	{
		// While paused, timeScale is 0, so runTime must not move during the one-second wait;
		// resuming lets it grow again.
		var play = Play.Battle().Do("click GamePanel/Pause");
		float run = Play.GM.runTime;
		play.Do("wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(run, Play.GM.runTime);
		Assert.True(Play.Active("PausePanel"));
		play.Do("click PausePanel/backToGame", "wait 0.5");
		Assert.True(Play.GM.runTime > run);
		play.Do("click GamePanel/Pause", "click PausePanel/ExitGame", "wait 1");
		Assert.Equal("level0", Application.loadedLevelName);
	}

	[Fact]
	public void Level_up_in_battle_and_back()
	{
		// Opening level-up hides the battle ship and shows a preview ship. One body upgrade costs
		// 100, taking money to 1400 and baseCLevel to 2. Going back restores the ship, unpauses
		// the game and removes the preview.
		var play = Play.Battle(monsters: false).Do("click GamePanel/gotoLevelup");
		Assert.True(Play.Active("ui/Levelup"));
		Assert.False(Play.Player.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("fuckplayer1(Clone)"));
		play.Do("click ui/Levelup/bodyLevelup");
		Assert.Equal(1400, Play.GM.money);
		Assert.Equal(2, Play.Player.baseCLevel);
		play.Do("click ui/Levelup/back", "wait 0.1");
		Assert.True(Play.Player.gameObject.activeSelf);
		Assert.False(Play.GM.timeStop);
		Assert.False(Play.Active("ui/Levelup"));
		Assert.Null(GameObject.Find("fuckplayer1(Clone)"));
	}

	[Fact]
	public void Death_offers_a_revive_that_only_a_paid_billing_gives()
	{
		var play = Play.Battle(monsters: false);
		Play.GM.addTempItem(4);
		play.Do("click GamePanel/useSkill");
		// The skill is running when 100 damage kills the player; 1.5 seconds later the game is
		// frozen with the revive dialog up.
		Play.Player.Hurt(100);
		play.Do("wait 1.5");
		Assert.True(Play.Player.isDead);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("花费6.5元复活", Dialog());
		Assert.Equal("fh", Play.Find<UISprite>("ui/Dialog/RiseSprite").spriteName);
		// Ensure without a paid billing leaves the player dead and the dialog unchanged. After
		// PayNext marks the next billing as paid, the revive restores full hp, control and a
		// shield, and it closes the dialog.
		play.Do("click ui/Dialog/EnsureBtn", "wait 0.1");
		Assert.True(Play.Player.isDead);
		Assert.Equal("花费6.5元复活", Dialog());
		PayUnity.PayNext();
		play.Do("click ui/Dialog/EnsureBtn", "wait 0.1");
		Assert.False(Play.Player.isDead);
		Assert.False(Play.Player.outOfcontrol);
		Assert.Equal(Play.Player.hpMax, Play.Player.hp);
		Assert.True(Play.Player.isDef);
		Assert.Null(Dialog());
		Play.Player.Hurt(100);
		// A second death that is cancelled from the dialog returns to the menu scene.
		play.Do("wait 1.5", "click ui/Dialog/CancelBtn", "wait 1");
		Assert.Equal("level0", Application.loadedLevelName);
	}

	[Fact]
	public void The_tutorial_starts_the_battle_from_the_shop_and_guides_the_skill()
	{
		// The prefs file holds tab-separated key and value lines; it marks the comic as played and
		// sets guidIndex to 10, so the guide picks up at its shop step.
		string prefs = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllText(prefs, "comicPlayed\t1\nguidIndex\t10\n");
		var play = new Play("cover", prefs: prefs).Do("wait 2.5", "key Space", "wait 1.5", "click PrizePanel/Prize/getPrize", "click ui/Sections/StartGame", "wait 1");
		Assert.True(Play.Active("Guide/shopStart"));
		play.Do("click Guide/shopStart", "wait 3");
		Assert.True(Play.Active("Guide/showDialog"));
		play.Do("click Guide/showDialog", "click Guide/showDialog", "click Guide/showDialog", "wait 6");
		Assert.True(Play.GM.kill > 0);
		Assert.True(Play.Active("Guide/useSkill"));
		play.Do("click Guide/useSkill", "wait 0.1");
		Assert.True(Play.Player.isSkill);
		Assert.False(Play.GM.timeStop);
		// The guided steps take guidIndex from the seeded 10 to 13.
		Assert.Equal(13, Play.GM.guidIndex);
	}

	[Fact]
	public void The_rating_follows_the_kill_share()
	{
		var play = Play.Battle(monsters: false);
		// With 20 monsters the rating state is 4 at 20 kills (100%), 3 at 16 (80%), 2 at 13 (65%),
		// 1 at 10 (50%) and 0 at 9 (45%).
		MonsterManager.count = 20;
		foreach (var (kill, eva) in new[] { (20, 4), (16, 3), (13, 2), (10, 1), (9, 0) })
		{
			Play.GM.kill = kill;
			// echoRecord is set again for every pair, so the rating is produced anew for each kill
			// count before the short wait.
			BattleManager.echoRecord = true;
			play.Do("wait 0.05");
			Assert.Equal(eva, BattleManager.instance.evaAnim.GetComponent<Animator>().GetInteger("state"));
		}
	}

	[Fact]
	public void Monster_hp_grows_when_the_power_is_below_the_level_stars()
	{
		var play = Play.Menu();
		// Level 3 is unlocked and chosen with the default ship, and the power warning is cancelled
		// before starting from the shop; the first monster's hpMax is then expected at 24 times 4.
		Play.GM.currentLevel = Play.GM.maxLevel = 3;
		play.Do("click ui/Sections/StartGame", "click ui/Dialog/CancelBtn", "wait 0.5", "click ui/Shop/startGame", "wait 1.2");
		Monster first = Play.GM.monsterList.Cast<GameObject>().First().GetComponent<Monster>();
		Assert.Equal(24 * 4, first.hpMax);
	}

	[Fact]
	public void Groups_come_in_order_with_the_boss_group_last()
	{
		Play.Battle(monsters: false);
		MonsterManager mm = MonsterManager.instance;
		// Level 1 should define groups 1 to 3, with a single Boss1 node in group 3, two timed
		// spawns and group 1 current at the start.
		Assert.Equal(new[] { 1, 2, 3 }, mm.groupMonsters.Keys.OrderBy(k => k));
		Assert.Equal(new[] { "Boss1" }, mm.groupMonsters[3].Cast<MonsterManager.MonsterNode>().Select(n => n.id[0]));
		Assert.Equal(2, mm.timeMonsters.Count);
		Assert.Equal(1, mm.currentGrop);
	}

	[Fact]
	public void Monsters_leave_by_line_or_circle_and_are_removed()
	{
		var play = Play.Battle(monsters: false);
		// Three 1000-hp monsters are used: one on spawn 19 with move mode 0, and two on spawns 3
		// and 4 with move mode 1. All three must be destroyed within 5 seconds.
		GameObject line = Monster(19, 0, 4f);
		GameObject circle = Monster(3, 1, 180f);
		GameObject right = Monster(4, 1, 120f);
		play.Do("wait 1");
		Assert.True(line.transform.position.x > MonsterManager.monsterSpawns[19].x);
		Assert.NotNull(circle);
		play.Do("wait 1");
		Assert.True(right != null);
		play.Do("wait 3");
		Assert.True(line == null);
		Assert.True(circle == null);
		Assert.True(right == null);
	}

	[Fact]
	public void The_super_bullet_beam_hurts_a_monster_on_screen_that_the_ship_moves_under()
	{
		var play = Play.Battle(monsters: false);
		Play.Drop("8");
		var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Monsters/M3"), MonsterManager.monsterSpawns[4], Quaternion.identity);
		var side = new Vector3(2.5f, 3f, 0);
		Monster monster = go.GetComponent<Monster>();
		monster.initMonster("M3", 1000, 0, 4, 4f, side, side, 100, false, null, null, null, null, null, null, 0);
		play.Do("wait 1");
		// The monster stays at 1000 hp until the ship moves under it. The beam then takes 20 times
		// 1.1, which is 22, leaving 978, checked to 3 decimals.
		Assert.Equal(1000f, monster.hp);
		play.Do("key RightArrow 0.5", "wait 0.1");
		Assert.Equal(1000 - 20 * 1.1f, monster.hp, 3);
	}

	[Fact]
	public void A_killed_boss_drops_its_gift_after_clearing_the_bullets()
	{
		var play = Play.Battle(monsters: false);
		var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Monsters/Boss1"), MonsterManager.monsterSpawns[17], Quaternion.identity);
		var top = new Vector3(0, 3, 0);
		// Boss1 gets 1 hp and a gift list of "1" with a 100 chance, so the 10-point hit kills it;
		// a second later the boss is gone and a STAR clone lies on the field.
		go.GetComponent<Monster>().initMonster("Boss1", 1, 0, 17, 2f, top, top, -1, false, null, null, null, null, new[] { "1" }, new[] { 100f }, 100);
		play.Do("wait 0.1");
		go.GetComponent<Monster>().Hurt(10);
		play.Do("wait 1");
		Assert.True(go == null);
		Assert.NotNull(GameObject.Find("STAR(Clone)"));
	}

	[Fact]
	public void A_circle_tracking_shot_without_a_monster_homes_on_the_top()
	{
		var play = Play.Battle(monsters: false);
		Transform gun = Play.Player.transform;
		var b = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Bullets/bullet_01"), gun.position, Quaternion.identity);
		// With no monster to follow, the circle-tracking curve must still move the shot upwards
		// and never give NaN coordinates.
		b.GetComponent<MonsterBullet>().initBullet(0, -10, MonsterBullet.CURVE_CIRTRACK, 0, new[] { 0f }, 1, gun, "playerbullet", 1, new[] { 0 }, Vector2.zero);
		play.Do("wait 0.2");
		Assert.True(b.transform.position.y > gun.position.y);
		Assert.False(float.IsNaN(b.transform.position.x));
	}

	/// <summary>
	/// Spawns an M3 with 1000 hp at the given spawn index and sends it towards x = 10 on its spawn
	/// row, using the given move mode and speed.
	/// </summary>
	static GameObject Monster(int pos, int move, float speed)
	{
		Vector3 spawn = MonsterManager.monsterSpawns[pos];
		var go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Monsters/M3"), spawn, Quaternion.identity);
		var target = new Vector3(10, spawn.y, 0);
		go.GetComponent<Monster>().initMonster("M3", 1000, move, pos, speed, target, target, 0, false, null, null, null, null, null, null, 0);
		return go;
	}

	[Fact]
	public void Bullets_take_their_slot_in_a_row()
	{
		Play.Battle(monsters: false);
		Transform gun = Play.Player.transform;
		float[] xs = Enumerable.Range(0, 3).Select(i =>
		{
			var b = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Bullets/bullet_01"), gun.position, Quaternion.identity);
			// Each bullet takes index i in a row of 3 with 0.5 spacing, so its offsets from the
			// gun are -0.5, 0 and 0.5.
			b.GetComponent<MonsterBullet>().initBullet(i, -10, 0, 0, new[] { 0.5f }, 1, gun, "playerbullet", 3, new[] { 0, 0, 12 }, Vector2.zero);
			return b.transform.position.x - gun.position.x;
		}).ToArray();
		Assert.Equal(-0.5f, xs[0], 3);
		Assert.Equal(0f, xs[1], 3);
		Assert.Equal(0.5f, xs[2], 3);
	}

	[Fact]
	public void A_level_up_pick_up_is_clamped_to_the_max_level_and_taken_off_again()
	{
		var play = Play.Menu();
		// Body level 4 is saved before the battle, so the level pick-up can add only one step
		// before reaching 5. clevel therefore rises by 1 while wlevel reaches 3, and both return
		// to 0 after 10 seconds.
		Play.GM.getCurrentPlayerSave().cStgLevel = 4;
		play.Do("click ui/Sections/StartGame", "wait 0.5", "click ui/Shop/startGame", "wait 0.6");
		// Monster generation is stopped so that no kills or drops change the levels.
		MonsterManager.instance.stopGenMonster();
		play.Do("wait 2");
		Play.Drop("4");
		play.Do("wait 0.1");
		Assert.Equal((1, 3), (Play.Player.clevel, Play.Player.wlevel));
		Assert.Equal(5, Play.Player.getCStgLevel());
		play.Do("wait 10");
		Assert.Equal((0, 0), (Play.Player.clevel, Play.Player.wlevel));
	}

	[Fact]
	public void The_player_stays_inside_the_play_field()
	{
		// Holding left for 2 seconds and up for 3 pins the ship at the field edges, x -3.6 and y
		// 6.4. A touch followed by half a second of right arrow leaves x at -1.1.
		var play = Play.Battle(monsters: false).Do("key LeftArrow 2", "key UpArrow 3");
		Assert.Equal(-3.6f, Play.Player.transform.position.x);
		Assert.Equal(6.4f, Play.Player.transform.position.y);
		play.Do("touch 360 640", "key RightArrow 0.5");
		Assert.Equal(-1.1f, Play.Player.transform.position.x, 2);
	}
}
