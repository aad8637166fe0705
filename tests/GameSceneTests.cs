/*
 * Plays real levels entered from level select and checks the units, the tank, the object pool,
 * drops, winning and losing. Enter starts a fresh run, opens every sub-level unless 1-1 is wanted,
 * steps right to the sub-level and presses Return, then waits. The helpers read shared static
 * state: Tank comes from PlayerManager.playerTransform, Units from NPCManager.sceneNpc ordered by
 * index, and Live lists active objects by name. Spawn takes a unit from ObjectBuffer and
 * initialises it, so tests can place units at known distances.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The game scene's units, the player's tank, the pool, winning and losing.</summary>
public class GameSceneTests
{
	/// <summary>Enters level-sub from level select; all sub-levels are opened first unless it is 1-1 (whose win shows new progress).</summary>
	static string Enter(int level, int sub, string wait = "wait 2")
	{
		string folder = Game.Start();
		// A passed 3-3 opens all nine sub-levels.
		if (level > 1 || sub > 1) Game.Data.max_passed_level_id = Game.Data.max_passed_sub_level_id = 3;
		Game.Do("click StartGame");
		// Three sub-levels per level, so 2-3 needs (2 − 1) × 3 + 3 − 1 = 5 presses from 1-1.
		for (int i = 0; i < (level - 1) * 3 + sub - 1; i++) Game.Do("RightArrow");
		Game.Do("Return", wait);
		return folder;
	}

	static PlayerManager Tank { get { return PlayerManager.playerTransform.GetComponent<PlayerManager>(); } }
	/// <summary>
	/// Ordering by index keeps Units[0] and Units[1] the same units between reads.
	/// </summary>
	static NPC[] Units { get { return NPCManager.sceneNpc.Values.Cast<NPC>().OrderBy(n => n.index).ToArray(); } }
	static GameObject[] Live(string name) { return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).ToArray(); }
	static float Dist(Component c) { return Vector3.Distance(c.transform.position, PlayerManager.playerTransform.position); }

	/// <summary>A unit taken from the pool at a distance in front of the tank, facing it.</summary>
	static NPC Spawn(int npc_id, float distance, float blood, int boss = 0)
	{
		var pos = new Vector3(0, 0, distance);
		// Pool keys are 30 + npc_id, so unit 1 is 31, as AReusedUnitStartsClean uses. The position
		// is in world space at (0, 0, distance), and the rotation faces back toward the origin.
		NPC npc = ObjectBuffer.InstantiateObject(30 + npc_id, pos, Quaternion.LookRotation(-pos)).GetComponent<NPC>();
		npc.InitData(50, npc_id, blood, 3, boss);
		return npc;
	}

	[Fact]
	public void UnitsStartOffScreenWithArrowsThenCloseInAndFire()
	{
		Enter(1, 1);
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal("GameScene", Game.Top);
		Assert.Equal(2, Units.Length);
		Assert.All(Units, u => Assert.False(u.inScreen));
		Assert.Equal(2, Live("Arrow").Length);
		Game.Do("wait 8");
		// After 8 seconds both units have stopped about 30 from the tank, and health below the
		// base 100 shows they fired.
		Assert.All(Units, u => Assert.InRange(Dist(u), 29f, 31f));
		Assert.All(Units, u => Assert.True(u.inScreen));
		Assert.Empty(Live("Arrow"));
		Assert.True(Tank.health < 100);
	}

	[Fact]
	public void SpaceHitsTheNearestUnitShowingItsBarThenKillsItForScore()
	{
		Enter(1, 1);
		Game.Do("Space");
		// A hit of 20 leaves 40 of unit 1's 60 blood, so the bar's x scale is 40 / 60 × 50 ≈
		// 33.333, checked to three places.
		Assert.Equal(40f / 60 * 50, Live("BloodBar").Single().transform.localScale.x, 3);
		// Three hits of 20 use up 60 blood; one kill scores 10.
		Game.Do("Space", "Space");
		Assert.Single(Units);
		Assert.Equal(1, NPCManager.currentSceneNpcSum);
		Assert.Equal(10, PlayerManager.score);
		Assert.Empty(Live("BloodBar"));
		Assert.Single(Live("Remains12"));
		// Either of the two remains variants may appear, but only one of them.
		Assert.Single(Live("Remains28").Concat(Live("Remains29")));
		Assert.Single(Live("Explosion"));
	}

	[Fact]
	public void BossFliesInThenStopsAndShootsWithItsGuns()
	{
		Enter(2, 3, "wait 0.5");
		NPC boss = Units.Single(u => u.boss == 1);
		float far = Dist(boss);
		Game.Do("wait 0.3");
		// Closing 10 to 14 in 0.3 s means the boss flies at about 40 per second.
		Assert.InRange(far - Dist(boss), 10f, 14f);
		// Raised health keeps the boss's fire from ending the game during the wait.
		Tank.health = 1000;
		Game.Do("wait 2");
		Assert.InRange(Dist(boss), 20f, 30f);
		Assert.All(boss.muzzle, m => Assert.True(m.fireRender.enabled));
		Assert.NotEmpty(Live("Bullet26"));
		Assert.True(Tank.health < 1000);
	}

	[Fact]
	public void SuicideUnitsBlowUpNearTheTankWithoutScore()
	{
		Enter(2, 2);
		Tank.health = 1000;
		Game.Do("wait 12");
		// Only the two type-3 units remain, and no type-5 unit is left.
		Assert.Equal(new[] { 3, 3 }, Units.Select(u => u.npc_id));
		Assert.Equal(0, (int)NPCManager.leftNpcNum[5]);
		Assert.Equal(2, Live("TNTExplosion").Length);
		Assert.Equal(0, PlayerManager.score);
		// Each of the two blasts costs at least 28.
		Assert.True(Tank.health <= 1000 - 2 * 28);
	}

	[Fact]
	public void ASuicideUnitShotNearTheTankBlastsWithItsOwnDamage()
	{
		Enter(2, 2);
		Tank.health = 100;
		NPC npc = Spawn(5, 15, 1);
		npc.SendMessage("DistanceAndPlayer");
		npc.SendMessage("ApplyPlayDamage", 50);
		// 100 − (3 − 2) = 99: the blast is the 3 passed to InitData, less the tank's base armor of
		// 2.
		Assert.Equal(100 - (3 - 2), Tank.health);
		// The blast it had set off before it was shot does not go off on its reuse.
		Assert.Same(npc, Spawn(5, 60, 40));
		Game.Do("wait 1.2");
		// Still active after 1.2 s, so the earlier blast did not go off on the reused unit.
		Assert.True(npc.gameObject.activeSelf);
	}

	[Fact]
	public void BomberDropsABombOnceWithinRange()
	{
		Enter(2, 1);
		Assert.Empty(Live("Bomb"));
		Game.Do("wait 5");
		NPC bomber = Units.Single(u => u.npc_id == 4);
		Assert.True(Dist(bomber) <= 50);
		Assert.True(Dist(Live("Bomb").Single().transform) <= 50);
	}

	[Theory]
	[InlineData("Return", "GameLevel", 0)]
	[InlineData("Restart", "GameScene", 2)]
	[InlineData("NextLevel", "GameScene", 3)]
	public void KillingAllUnitsWinsAndSavesThenEachButtonGoesOn(string button, string screen, int units)
	{
		string folder = Enter(1, 1);
		// With attack 1000 each Space kills one unit, so two presses clear 1-1.
		Tank.attack = 1000;
		Game.Do("Space", "Space", "wait 1");
		Assert.Equal(UIManager.GameState.GameWin, UIManager.gameState);
		Assert.Equal("win_bg", Game.Screen<GameOver>().result.spriteName);
		Game.Do("click " + button, "wait 2");
		Assert.Equal(screen, Game.Top);
		// Restart replays 1-1's two units, NextLevel opens 1-2 with three, and Return leaves none.
		Assert.Equal(units, NPCManager.currentSceneNpcSum);
		if (button == "Return")
		{
			GameLevel level = Game.Screen<GameLevel>();
			Assert.Equal("sublevel_unlocked", level.levels[0].transform.Find("SubLevel_2/Background").GetComponent<UISprite>().spriteName);
			// The selection (button 0) is enlarged, not the button at the played level's id (1).
			Assert.Null(level.myButton[1].GetComponent<TweenScale>());
		}
		// The restart proves the win was saved as sub-level 1 passed.
		Game.Start(folder);
		Assert.Equal(1, Game.Data.max_passed_sub_level_id);
	}

	[Fact]
	public void TankDeathOffersResurrectionWhoseContinueSpendsARevive()
	{
		Enter(1, 1);
		Tank.health = 1;
		Game.Do("wait 6");
		Assert.Equal(UIManager.GameState.GameOver, UIManager.gameState);
		Assert.Equal("Resurrection", Game.Top);
		Game.Do("click Continue", "wait 0.1");
		// A fresh save starts with 3 revives, so Continue leaves 2.
		Assert.Equal(2, UIManager.ResurrectionNum);
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal(PlayerManager.PlayerState.Live, PlayerManager.playerState);
		Assert.True(Tank.health > 80);
		Tank.health = 1;
		// A second death on the Resurrection screen followed by Return ends the game as a loss.
		Game.Do("wait 4", "click Return", "wait 1");
		Assert.Equal(UIManager.GameState.GameOver, UIManager.gameState);
		Assert.Equal("lose_bg", Game.Screen<GameOver>().result.spriteName);
	}

	[Fact]
	public void TankDeathWithoutRevivesOpensReviveShopWhoseEscapeLoses()
	{
		Enter(1, 1);
		UIManager.ResurrectionNum = 0;
		Tank.health = 1;
		Game.Do("wait 6");
		Assert.Equal("ReviveShop", Game.Top);
		Game.Do("Escape", "wait 1");
		Assert.Equal("lose_bg", Game.Screen<GameOver>().result.spriteName);
		// The hidden next-level button cannot be reached by the keys either.
		Game.Do("RightArrow", "RightArrow", "Return", "wait 2");
		Assert.Equal("GameOver", Game.Top);
		// The lost level was not recorded as passed.
		Assert.Equal(0, Game.Data.max_passed_sub_level_id);
	}

	[Fact]
	public void AHitCostsAtLeastOne()
	{
		Enter(1, 1);
		NPC[] units = Units;
		// Both units get blood 1, so the hits of 0 and −5 must each be raised to at least 1 to
		// kill them.
		units[0].InitData(0, 1, 1, 8, 0);
		units[1].InitData(1, 1, 1, 8, 0);
		units[0].SendMessage("ApplyPlayDamage", 0);
		units[1].SendMessage("ApplyPlayDamage", -5);
		Assert.All(units, u => Assert.False(u.gameObject.activeSelf));
	}

	[Fact]
	public void DropsOneAtTheSpotSeveralScatteredOrNone()
	{
		Enter(1, 1);
		// prop_list is private, so it is reached by reflection; finally restores it for the tests
		// that follow.
		var props = (List<Prop>)typeof(NpcPropConfig).GetField("prop_list", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(NpcPropConfig.Instance);
		Prop[] saved = props.ToArray();
		try
		{
			foreach (int num in new[] { 1, 3, 0 })
			{
				props.Clear();
				// A chance of 1 makes the drop certain, and num is tried at 1, 3 and 0.
				props.Add(new Prop { npc_id = 1, chance = 1, prop_id = 1, num = num });
				GameObject[] before = Live("Prop8");
				NPC npc = Spawn(1, 60, 1);
				Vector3 at = npc.transform.position;
				npc.SendMessage("ApplyPlayDamage", 1);
				// Except(before) keeps only the new drops, each measured from the spot where the
				// unit died.
				Vector3[] drops = Live("Prop8").Except(before).Select(g => g.transform.position - at).ToArray();
				Assert.Equal(num, drops.Length);
				Assert.All(drops, d => Assert.True(d.y == 0 && d.x >= -5 && d.x < 5 && d.z >= -5 && d.z < 5));
				// A single drop lands exactly at the spot, while several scatter within [−5, 5) on
				// x and z.
				Assert.Equal(num > 1, drops.Any(d => d != Vector3.zero));
			}
		}
		finally { props.Clear(); props.AddRange(saved); }
	}

	[Theory]
	[InlineData(80f, 40f, false)]
	[InlineData(35f, 10f, false)]
	[InlineData(20f, 0f, true)]
	public void BossFliesFarMovesNearAndShootsWithinStopDistance(float distance, float speed, bool guns)
	{
		Enter(1, 1);
		NPC boss = Spawn(6, distance, 1000, 1);
		boss.SendMessage("DistanceAndPlayer");
		Game.Do("wait 0.1");
		// 80 at speed 40 gives 76 after 0.1 s, 35 at 10 gives 34, and at 20 the boss has stopped.
		// The check is to one decimal place.
		Assert.Equal(distance - speed * 0.1f, Dist(boss), 1);
		Assert.All(boss.muzzle, m => Assert.Equal(guns, m.fireRender.enabled));
	}

	[Fact]
	public void CountsAreKeptPerType()
	{
		Enter(1, 2);
		Assert.Equal(3, NPCManager.currentSceneNpcSum);
		// 1-2 holds two type-1 units and one type-2 unit.
		Assert.Equal(new[] { 2, 1 }, new[] { 1, 2 }.Select(id => (int)NPCManager.leftNpcNum[id]));
		Units.First(u => u.npc_id == 1).SendMessage("ApplyPlayDamage", 1000);
		Assert.Equal(2, NPCManager.currentSceneNpcSum);
		Assert.Equal(new[] { 1, 1 }, new[] { 1, 2 }.Select(id => (int)NPCManager.leftNpcNum[id]));
	}

	[Fact]
	public void AReusedUnitStartsClean()
	{
		Enter(1, 1);
		NPC npc = Units[0];
		Renderer body = npc.flash.rend;
		// ChangeAttribute tints the body, which the reuse must undo.
		npc.ChangeAttribute(new Vector3(1.5f, 1.5f, 1.5f));
		Assert.NotEqual(Color.white, body.material.color);
		npc.SendMessage("ApplyPlayDamage", 20);
		Game.Do("wait 0.1");
		Assert.Single(Live("BloodBar"));
		npc.SendMessage("ApplyPlayDamage", 1000);
		Game.Do("wait 0.1");
		Assert.Same(npc, ObjectBuffer.InstantiateObject(31, Vector3.forward * 60, Quaternion.identity).GetComponent<NPC>());
		Assert.Equal(Vector3.one, npc.transform.localScale);
		Assert.Equal(0, npc.bulletFlower.paraIndex);
		Assert.Equal(Color.white, body.material.color);
		Assert.Empty(Live("BloodBar"));
		// Unit 1 has 60 blood. A carried-over 20 plus 59 would kill it, so staying active shows
		// the blood was reset.
		npc.SendMessage("ApplyPlayDamage", 59);
		Assert.True(npc.gameObject.activeSelf);
	}
}
