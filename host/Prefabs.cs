/*
 * Registers a factory for every prefab path the scripts load, each under Prefabs/ through
 * Resources.Register, so each call builds a fresh object tree. The factories share a few shapes
 * built by the helpers below: player planes with wingmen and a collider body, the skill, enemy
 * bullets and the beam, effects, gifts and monsters. Timed behaviour is carried by animation clips
 * whose events are named after handlers on the prefab's components.
 */
using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
	/// <summary>Every prefab the scripts load, under its resource path, with blank art.</summary>
	static class Prefabs
	{
		static void Add(string path, Func<GameObject> build) { Resources.Register("Prefabs/" + path, build); }

		public static void Register()
		{
			// Ids 1 and 2 give each ship its plane, preview plane, shadow, skill, beam and effect
			// paths; id 2 yields Character/102 and Bullets/bullet2_09.
			foreach (string id in new[] { "1", "2" })
			{
				Add("Character/player" + id, () => Plane("player" + id, false));
				Add("Character/fuckplayer" + id, () => Plane("fuckplayer" + id, true));
				Add("Character/shadow" + id, () => { GameObject g = Go("shadow" + id); g.Art(); g.Add<Shadow>(); return g; });
				Add("Character/10" + id, () => SkillPrefab(id));
				Add("Bullets/bullet" + id + "_09", () => Beam("bullet" + id + "_09"));
				Add("Effect/Bullets" + id + "_sj", () => Effect("Bullets" + id + "_sj"));
				Add("UI/" + id + "hao", () => Go(id + "hao"));
			}
			Add("Character/101s", () => { GameObject g = Go("101s"); g.Art(7.2f, 12.8f); g.Add<DestoryTimer>(); return g; });
			Add("Character/HUDUN", () => { GameObject g = Go("HUDUN"); g.Art(1.5f, 1.5f); return g; });
			foreach (string b in new[] { "bullet_01", "bullet_02", "wbullet_01", "wbullet_02", "mbullet_01", "mbullet_02" })
				Add("Bullets/" + b, () => Bullet(b));
			foreach (string e in new[] { "explosion", "Explosion", "EXP", "N02TX_SJ", "BUY", "ZB", "BJ", "JZ" }) Add("Effect/" + e, () => Effect(e));
			Add("Bullets/AIDA", () => Effect("AIDA"));
			Add("Effect/SJ", () => { GameObject g = Go("SJ"); g.Add<Destoryer>(); g.Anim("end", ("end", Clip().Event(0.5f, "DestroyGameObject"))); return g; });
			Add("Effect/PASS_1", () => { GameObject g = Go("PASS_1"); g.Art(); g.Add<Alpha>(); return g; });
			Add("Effect/Exp", () =>
			{
				GameObject g = Go("Exp");
				g.Add<BigExplosion>();
				g.Add<UIAnim>();
				g.Anim("exp", ("exp", Clip().Event(0.1f, "playExp").Event(0.8f, "bossFinal")));
				return g;
			});
			Add("Eva/sss", () => { GameObject g = Go("sss"); g.Art(); g.Add<Alpha>(); return g; });
			Add("UI/RISK", () =>
			{
				GameObject g = Go("RISK");
				g.Add<UIAnim>();
				g.Add<Destoryer>();
				// Events at 1 s and 2 s, then DestroyGameObject at 2.1 s, after over has run.
				g.Anim("warn", ("warn", Clip().Event(1f, "changeMusic").Event(2f, "over").Event(2.1f, "DestroyGameObject")));
				return g;
			});
			// The loop copies i into bg and m before the lambdas capture them: a for variable is
			// one shared slot, so capturing i would have every factory see its final value 7.
			for (int i = 1; i <= 6; i++)
			{
				string bg = "Bg" + i;
				Add("Background/" + bg, () =>
				{
					GameObject g = Go(bg);
					g.Art(7.2f, 12.8f);
					g.Add<UIAnim>();
					g.Anim("debris", ("debris", Clip().Event(8f, "genMutilated").Event(30f, "closeMutilated")));
					return g;
				});
				string m = "Mutilated_0" + i;
				Add("Background/" + m, () => { GameObject g = Go(m); g.Art(); g.Add<Mutilated>(); return g; });
			}
			Add("Background/RedScreen", () => { GameObject g = Go("RedScreen"); g.Art(7.2f, 12.8f); g.Add<DestoryTimer>(); return g; });
			foreach (string icon in new[] { "ICON_1", "ICON_2", "ICON_3", "ICON_SKILLS", "DUN", "CILI", "S", "PASS" })
				Add("Icon/" + icon, () => Gift(icon));
			Add("Icon/STAR", () =>
			{
				GameObject g = Go("STAR");
				// Three stars at x = (i - 1) * 0.5, that is -0.5, 0 and 0.5.
				for (int i = 0; i < 3; i++) Gift("star" + i, g.transform, (i - 1) * 0.5f);
				return g;
			});
			foreach (string m in new[] { "M1", "M2", "M3" }) Add("Monsters/" + m, () => Monster(m, false));
			for (int i = 1; i <= 6; i++)
			{
				string boss = "Boss" + i;
				Add("Monsters/" + boss, () => Monster(boss, true));
			}
		}

		static GameObject Plane(string name, bool preview)
		{
			GameObject g = Go(name);
			// preview selects the Fuck variants of the control and wingman components, used for
			// the fuckplayer paths.
			if (preview) g.Add<FuckPlayerControl>(); else g.Add<PlayerControl>();
			GameObject guns = Go("Bullets", g.transform);
			foreach (var (wing, x) in new[] { ("Wingman1", -0.8f), ("Wingman2", 0.8f) })
			{
				// Wingmen sit 0.8 either side of the ship and 0.3 below it, under a child named
				// Bullets.
				GameObject w = Go(wing, guns.transform, x: x, y: -0.3f);
				w.Art(0.4f, 0.4f);
				if (preview) w.Add<FuckWingMan>(); else w.Add<WingMan>();
			}
			// The third argument is the tag, so the collider body is tagged body.
			GameObject body = Go("body", g.transform, "body");
			body.Art(1f, 1f);
			body.Add<PlayerCollider>();
			body.Body(0.4f);
			return g;
		}

		/// <summary>The skill: its clip hides the ship (ship 1), flashes, kills, gives control back and removes it.</summary>
		static GameObject SkillPrefab(string id)
		{
			GameObject g = Go("10" + id, tag: "skill");
			g.Add<Skill>();
			g.Add<Destoryer>();
			g.Body(5f);
			AnimationClip clip = Clip();
			// Only ship 1's skill hides the plane first, at 0.1 s.
			if (id == "1") clip.Event(0.1f, "hide");
			// Both skills share this timeline from 0.3 s to removal at 1.6 s, so ship 1's differs
			// only by the earlier hide.
			clip.Event(0.3f, "openWhiteScreen").Event(0.5f, "kill").Event(1.5f, "control").Event(1.6f, "DestroyGameObject");
			g.Anim("skill", ("skill", clip));
			return g;
		}

		static GameObject Bullet(string name)
		{
			GameObject g = Go(name);
			g.Art(0.2f, 0.4f);
			g.Add<MonsterBullet>();
			g.Body(0.15f);
			return g;
		}

		/// <summary>The super bullet's beam: a thin column tagged superbullet from the ship at its battle height (-3.5) to the top of the play field (6.4).</summary>
		static GameObject Beam(string name)
		{
			GameObject g = Bullet(name);
			// The ray's centre is 4.95, half its 9.9 height, so the box starts at the bullet's
			// origin; from -3.5 it reaches -3.5 + 9.9 = 6.4.
			GameObject ray = Go("ray", g.transform, "superbullet", y: 4.95f);
			ray.Add<SuperBullet>(s => s.bullet = g);
			ray.Add<BoxCollider>(c => c.size = new Vector3(0.5f, 9.9f, 0));
			return g;
		}

		static GameObject Effect(string name)
		{
			GameObject g = Go(name);
			g.Add<ParticDestory>();
			return g;
		}

		static GameObject Gift(string name, Transform parent = null, float x = 0)
		{
			GameObject g = Go(name, parent, x: x);
			g.Art(0.5f, 0.5f);
			g.Add<Gift>();
			g.Body(0.3f);
			return g;
		}

		static GameObject Monster(string name, bool boss)
		{
			GameObject g = Go(name);
			g.Add<Monster>();
			GameObject body = Go("body", g.transform, "monster");
			// Bosses get 3 x 2 art and a 1.5 radius, ordinary monsters 1.2 x 1.2 and 0.6; either
			// body is tagged monster.
			body.Art(boss ? 3f : 1.2f, boss ? 2f : 1.2f);
			body.Add<MonsterCollider>();
			body.Body(boss ? 1.5f : 0.6f);
			if (boss)
			{
				body.Add<BossFire>();
				// The looping attack clip fires fire0 at 0.5 s and again at 8 s, with fire1 and
				// fire2 between.
				body.Anim("attack", ("attack", Clip(true).Event(0.5f, "fire0").Event(3f, "fire1").Event(5.5f, "fire2").Event(8f, "fire0")));
			}
			else body.Anim();
			return g;
		}
	}
}
