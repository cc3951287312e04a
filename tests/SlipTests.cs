/*
 * Battle tests with monster waves stopped: the player's death clears running power-ups, and a
 * touch spends one shown skill.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SlipTests
{
	[Fact]
	public void Death_frees_the_running_power_ups()
	{
		var play = Play.Battle(monsters: false);
		Play.Drop("2");
		play.Do("wait 0.1");
		GiftUse use = Play.GM.giftUses["ICON_1"];
		Play.GM.timeStop = true;
		Play.Player.Hurt(100);
		play.Do("wait 0.05");
		// Unity's overloaded == reports a destroyed component as null.
		Assert.True(use == null);
		Assert.Empty(Play.GM.giftUses);
	}

	[Fact]
	public void The_skill_button_shows_the_skill_count_and_a_touch_spends_one()
	{
		var play = Play.Battle(monsters: false);
		Play.GM.addTempItem(2);
		Play.GM.addTempItem(2);
		Play.GM.addTempItem(4);
		play.Do("wait 0.05");
		Assert.Contains("gui \"1\"", Host.Game.Show());
		play.Do("touch 60 600");
		Assert.True(Play.Player.isSkill);
		Assert.Equal(0, Play.GM.getTempItemCount(4));
	}
}
