/*
 * Tests GameManager saving and loading, table parsing, and the level and upgrade rules. Each test
 * builds a new Play, which resets the game's static fields and points PlayerPrefs at a file.
 * Giving two Plays the same prefs path acts as a restart that reads back what Save wrote.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void Save_then_a_restart_gives_back_the_progress()
	{
		string prefs = Path.GetTempFileName();
		// The temp file starts empty, so this first start has no saved progress.
		new Play("comic", prefs: prefs);
		GameManager gm = Play.GM;
		Assert.Equal(8, gm.itemRes.Count);
		gm.money = 777;
		gm.currentLevel = 2;
		gm.maxLevel = 3;
		gm.addPackItem(3);
		// After the restart, item 4 is expected once in the pack and once as a temp item.
		gm.addTempItem(4);
		gm.addCharacter("2");
		gm.characters["2"].cStgLevel = 4;
		gm.selectPlayerId = "2";
		gm.guidIndex = 5;
		gm.music = 0.5f;
		gm.Save(true);

		new Play("comic", prefs: prefs);
		gm = Play.GM;
		Assert.Equal(777, gm.money);
		Assert.Equal(2, gm.currentLevel);
		Assert.Equal(3, gm.maxLevel);
		Assert.Equal(1, gm.getPackItemCount(3));
		Assert.Equal(1, gm.getPackItemCount(4));
		Assert.Equal(1, gm.getTempItemCount(4));
		Assert.Equal(4, gm.getPlayerSave("2").cStgLevel);
		Assert.Equal("2", gm.selectPlayerId);
		Assert.Equal(5, gm.guidIndex);
		Assert.Equal(0.5f, gm.music);
	}

	[Fact]
	public void Tables_read_decimals_with_a_dot_on_a_device_with_a_decimal_comma()
	{
		var play = new Play("comic");
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE uses a decimal comma, so the tables that level1 loads are read under that culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { play.Do("click Comic/CloseComic", "wait 1", "click ui/Sections/StartGame", "wait 0.5", "click ui/Shop/startGame", "wait 0.6"); }
		finally { CultureInfo.CurrentCulture = culture; }
		// Parsing "0.3" with de-DE rules would not give 0.3f.
		Assert.Equal(0.3f, Play.GM.cStrengRes["1"][1].rate);
		Assert.Equal(0.5f, ((MonsterManager.MonsterNode)MonsterManager.instance.groupMonsters[1][0]).time);
	}

	[Fact]
	public void Bullet_rows_fill_null_lists_and_a_missing_offpos()
	{
		// The "null" strings and the null last argument are expected to give zeroed arrays, with
		// three entries for the lists and one for range.
		var node = new GameManager.BulletNode("7", "a,b,c", "0,1,2", "1,1,1", "0,0,0", "null", "null", "null", null);
		Assert.Equal(new float[3], node.angles);
		Assert.Equal(new float[3], node.damage);
		Assert.Equal(new float[1], node.range);
		Assert.Equal(new int[3], node.off);
		node = new GameManager.BulletNode("7", "a,b", "0,0", "1,1", "0,3", "5,6", "0.3", "2,3", "1,2");
		Assert.Equal(new[] { 1, 2 }, node.off);
		Assert.Equal(new[] { 2f, 3f }, node.damage);
	}

	[Fact]
	public void Load_clamps_saved_levels_above_five()
	{
		string prefs = Path.GetTempFileName();
		// A tab separates the key from the value; the saved levels 9 and 7 should both come back
		// as 5.
		File.WriteAllText(prefs, "character\t1,9,7;\n");
		new Play("comic", prefs: prefs);
		Assert.Equal(5, Play.GM.getPlayerSave("1").cStgLevel);
		Assert.Equal(5, Play.GM.getPlayerSave("1").wStgLevel);
	}

	[Fact]
	public void Next_level_unlocks_only_from_the_highest_level_below_the_cap()
	{
		new Play("comic");
		GameManager gm = Play.GM;
		// A fresh game goes to (2, 2). Replaying level 1 with max 2 moves only the current level,
		// and at 6 nothing changes.
		gm.nextLevel();
		Assert.Equal((2, 2), (gm.currentLevel, gm.maxLevel));
		gm.currentLevel = 1;
		gm.nextLevel();
		Assert.Equal((2, 2), (gm.currentLevel, gm.maxLevel));
		gm.currentLevel = gm.maxLevel = 6;
		gm.nextLevel();
		Assert.Equal((6, 6), (gm.currentLevel, gm.maxLevel));
	}

	[Fact]
	public void Max_level_and_cost_lookups_follow_the_level_tables()
	{
		new Play("comic");
		GameManager gm = Play.GM;
		Assert.Equal(5, gm.getCsMaxLevel("1"));
		Assert.Equal(5, gm.getWsMaxLevel("2"));
		Assert.Equal(100, gm.bodyCost());
		Assert.Equal(80, gm.wingCost());
		gm.getCurrentPlayerSave().cStgLevel = 5;
		Assert.True(gm.isCsMax());
		// At the maximum of 5, levelling up leaves the body level unchanged.
		gm.bodyLevelup();
		Assert.Equal(5, gm.getCurrentPlayerSave().cStgLevel);
		Assert.False(gm.isWsMax());
	}
}
