/*
 * Builds the battle scene when level1 loads: Register hands Level to the scene registry, and Level
 * creates the camera, the audio and monster managers, the scrolling background, the up/ui/down
 * roots, the forms shared with the menu and the guide, then lets Hud fill BattleManager's panels,
 * labels, bars and buttons. DialogUp is made before MenuForms because Dialog looks it up under up,
 * and MenuForms runs before Guide, which finds the levelup form under MenuScripts.
 */
using UnityEngine;
using static Host.Build;

namespace Host
{
	/// <summary>The battle scene level1: managers, background, HUD, record screen and the menus opened in battle.</summary>
	static class Battle
	{
		public static void Register() { Scene.Register("level1", Level); }

		static void Level()
		{
			Scenes.Camera().Add<VolumeManager>();
			Go("Payback").Add<Payback>();
			Go("GameMangerInit").Add<GameMangerInit>();
			GameObject music = Go("MusicManager", tag: "musicManager");
			music.Sound();
			music.Add<MusciManager>(m =>
			{
				// One blank AudioClip instance is shared by all seven sound fields.
				m.bullet = m.monsterBullet = m.getItem = m.skill = m.bigExp = m.numadd = m.superbullet = new AudioClip();
			});
			GameObject change = Go("MusicChange");
			change.Sound();
			change.Add<MusicChange>(m => { m.battle = m.boss = m.menu = new AudioClip(); });
			GameObject monsters = Go("MonsterManager", tag: "MonsterManager");
			monsters.Sound();
			monsters.Add<MonsterManager>(m => m.warningClip = new AudioClip());
			Go("ResourceLoader").Add<ResourceLoader>();
			Go("BackGround").Add<BackGround>();
			GameObject scroll = Go("BgScroll");
			scroll.Add<BgScroll>(s =>
			{
				// The second tile sits 12.8 units up, the height of a background image in Prefabs,
				// so the two tiles stack one screen apart.
				s.trans = new[] { Go("Tile1", scroll.transform).transform, Go("Tile2", scroll.transform, y: 12.8f).transform };
				s.mainCamera = UnityEngine.Camera.main;
			});
			Go("UI").Add<UI>(u => u.img = new Texture());
			Hud();
			Transform up = Go("up").transform, ui = Go("ui").transform, down = Go("down").transform;
			Go("DialogUp", up, active: false);
			Transform ms = Go("MenuScripts", tag: "MenuScripts").transform;
			Scenes.MenuForms(ms, ui, up);
			Scenes.Guide(ms);
			GameObject menu = Go("MenuManager");
			menu.Sound();
			menu.Add<MenuManager>(m => { m.loading = new AudioClip(); m.up = up; m.ui = ui; m.down = down; });
		}

		static void Hud()
		{
			GameObject battle = Go("BattleManager");
			BattleManager b = battle.Add<BattleManager>();
			Transform game = Go("GamePanel").transform;
			b.gamePanel = game.gameObject;
			b.soccerLabel = Label("SoccerLabel", game, "0");
			b.hpPanel = Bar("HpPanel", game, 200);
			b.skillLabel = Label("SkillLabel", game);
			b.defLabel = Label("DefLabel", game);
			b.skillSplash = Go("SkillSplash", game, active: false);
			b.defSplash = Go("DefSplash", game, active: false);
			// Each button's tap sends the method of its own name to BattleManager's object, so
			// Pause calls Pause.
			foreach (string button in new[] { "useSkill", "LoadDef", "addBlood", "Pause", "gotoLevelup" })
				Go(button, game).Tap(battle, button);
			b.CDPanel = Go("CDPanel", game);
			// Each of the five cooldown keys gets a vertical bar named Panel, clipped to 100.
			foreach (string key in new[] { "DUN", "CILI", "ICON_1", "ICON_2", "ICON_3" })
				Bar("Panel", Go(key, b.CDPanel.transform).transform, 100, true);
			b.strengthObj = Go("Strength", game);
			b.strength = b.strengthObj.Anim();
			b.downUI = Go("DownUI");
			b.bossPanel = Bar("BossPanel", null, 300, false, false).gameObject;
			b.bossSprite = Go("BossSprite", active: false);
			b.pausePanel = Go("PausePanel", active: false);
			Go("backToGame", b.pausePanel.transform).Tap(battle, "backToGame");
			Go("ExitGame", b.pausePanel.transform).Tap(battle, "ExitGame");
			b.upRecord = Go("UpRecord", active: false);
			b.evaAnim = Go("EvaAnim", b.upRecord.transform);
			b.evaAnim.Add<UIAnim>();
			// No default clip is given, so nothing plays when it activates; RecordEcho fires one
			// second into the state clip once it is played.
			b.evaAnim.Anim(null, ("state", Clip().Event(1f, "RecordEcho")));
			b.recordPanel = Go("RecordPanel", active: false);
			Transform record = b.recordPanel.transform;
			// This ExitGame is a second object of that name, under the record panel; both tap the
			// same handler.
			Go("ExitGame", record).Tap(battle, "ExitGame");
			b.gold = Label("Gold", record);
			b.gold.gameObject.Add<LabelAnim>();
			b.kill = Label("Kill", record);
			b.soccerl = Label("Soccer", record);
			b.soccerl.gameObject.Add<LabelAnim>();
			b.evaLabel = Label("Eva", record);
			// RecordManager receives the same label objects that BattleManager holds.
			b.recordPanel.Add<RecordManager>(r => { r.goldLabel = b.gold; r.killLabel = b.kill; r.soccerLabel = b.soccerl; });
		}
	}
}
