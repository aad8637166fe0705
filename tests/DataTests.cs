/*
 * Covers the player's saved data and the configs the screens read: level progress from
 * LevelConfig, a save and restart across cultures, attribute upgrades, NPC drop chances and the
 * pairing of hint props with paid items. Next asks LevelConfig for the sub-level after the highest
 * passed one, which it returns as a Hashtable. Pass records a passed sub-level in UserData, and
 * Sprite reads a sprite name by '/'-path under the GameLevel screen. Most tests begin with
 * Game.Start, which gives a fresh save folder.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xunit;

/// <summary>The player's data, its saving and the configs the screens rest on.</summary>
public class DataTests
{
	static (int, int) Next()
	{
		// The id values are unboxed with an (int) cast, so they must be stored as int.
		Hashtable h = LevelConfig.Instance.getNextLevelAndSubLevelId(Game.Data.max_passed_level_id, Game.Data.max_passed_sub_level_id);
		return ((int)h["next_level_id"], (int)h["next_sub_level_id"]);
	}

	static void Pass(int level, int sub) { Game.Data.setPassedUserLevelAndSubLevelId(level, sub); }

	/// <summary>
	/// Transform.Find walks one child per '/' segment; a missing segment gives null and this
	/// throws.
	/// </summary>
	static string Sprite(string path) { return Game.Screen("GameLevel").transform.Find(path).GetComponent<UISprite>().spriteName; }

	[Fact]
	public void NewPlayer_LevelScreenOffersOnlyLevel1SubLevel1()
	{
		Game.Start();
		Game.Do("click StartGame");
		Assert.Equal((1, 1), (GameLevel.current_level_id, GameLevel.current_sub_level_id));
		Assert.Equal("sublevel_unlocked", Sprite("Level_1/SubLevel_1/Background"));
		Assert.Equal("sublevel_locked", Sprite("Level_1/SubLevel_2/Background"));
		Assert.Equal("level_locked", Sprite("Level_2/Flag"));
	}

	[Fact]
	public void Passing_OpensNext_LastOfLevelOpensNextLevel_OlderNeverLowers()
	{
		Game.Start();
		Pass(1, 1);
		Assert.Equal((1, 2), Next());
		Pass(1, 2);
		Pass(1, 3);
		// Each level has three sub-levels, so passing 1-3 opens 2-1.
		Assert.Equal((2, 1), Next());
		Pass(2, 1);
		Pass(1, 3); // an older level with a higher sub-level id
		// The recorded progress stays at 2-1 because the level is compared first, so 2-2 is next.
		Assert.Equal((2, 2), Next());
		Game.Do("click StartGame");
		Assert.Equal((2, 2), (GameLevel.current_level_id, GameLevel.current_sub_level_id));
		Assert.Equal("sublevel_unlocked", Sprite("Level_2/SubLevel_2/Background"));
		Assert.Equal("sublevel_locked", Sprite("Level_2/SubLevel_3/Background"));
		Assert.Equal("level_locked", Sprite("Level_3/Flag"));
		Pass(3, 3); // the very last: stays on a sub-level that exists
		// Past the last sub-level, Next stays on 3-3 rather than naming one that does not exist.
		Assert.Equal((3, 3), Next());
		Assert.NotNull(LevelConfig.Instance.getSubLevel(3, 3));
	}

	[Fact]
	public void PlayerData_ReadsBackAfterRestart_WhateverTheCulture()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// Written where the decimal mark is a comma, read back where it is a point.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			string folder = Game.Start();
			UserData u = Game.Data;
			u.player_gold_num = 1234;
			Pass(2, 1);
			u.player_attribute.setAttributeByPropId(11, 2, 1.5f);
			u.player_attribute.setAttributeByPropId(15, 2, 1.5f);
			u.AddUserProp(14, 3, 0.5f);
			u.user_setting.sound_volume = 0.25f;
			u.user_setting.music_volume = 0.75f;
			u.resurrection_num = 1;
			GameData.Instance.WriteUserData();

			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Game.Start(folder);
			u = Game.Data;
			Assert.Equal((1234, 2, 1), (u.player_gold_num, u.max_passed_level_id, u.max_passed_sub_level_id));
			// Prop 12 was never upgraded and reads back as level 0.
			Assert.Equal((2, 2, 0), (u.player_attribute.getAttributeLevelByPropId(11), u.player_attribute.getAttributeLevelByPropId(15), u.player_attribute.getAttributeLevelByPropId(12)));
			// Both ratios of 1.5 survive the culture switch: base health 100 × 1.5 = 150 and base
			// attack 20 × 1.5 = 30.
			Assert.Equal((150f, 30f), (u.player_attribute.health, u.player_attribute.attack));
			Assert.Equal((3, 0.5f), (u.GetUserProp(14).num, u.GetUserProp(14).ratio));
			Assert.Null(u.GetUserProp(13));
			Assert.Equal((0.25f, 0.75f), (u.user_setting.sound_volume, u.user_setting.music_volume));
			// Loading also copies resurrection_num into the static UIManager.ResurrectionNum.
			Assert.Equal((1, 1), (u.resurrection_num, UIManager.ResurrectionNum));
		}
		finally
		{
			// CurrentCulture is shared process state, so it is restored even when an assertion
			// fails.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void RefreshAttributes_EachUpgradeRaisesOnlyItsAttribute()
	{
		// Range(11, 6) gives ids 11 to 16. Ids 13 and 16 are not listed, so IndexOf returns -1 for
		// them and every attribute must stay unchanged.
		int[] raises = { 11, 12, 14, 15 }; // health, speed, armor, attack
		foreach (int id in Enumerable.Range(11, 6))
		{
			PlayerAttribute a = new PlayerAttribute();
			a.RefreshAttributes();
			float[] before = { a.health, a.speed, a.armor, a.attack };
			Assert.Equal(new float[] { 100, 10, 2, 20 }, before); // Resources/UserData.xml base
			float r = GoldPropConfig.Instance.GetGoldPropByPropAndLevel(id, 2).ratio;
			a.setAttributeByPropId(id, 2, r);
			a.RefreshAttributes();
			int k = Array.IndexOf(raises, id);
			// For id 11 at level 2 with ratio r, only health becomes 100 × r, and the other three
			// keep their base values.
			Assert.Equal(before.Select((v, i) => i == k ? v * r : v), new[] { a.health, a.speed, a.armor, a.attack });
		}
	}

	[Fact]
	public void RandomNpcProp_DropsTheUnitsOwnPropsByTheirChance()
	{
		// A fixed seed makes the 2000 draws repeatable.
		UnityEngine.Random.InitState(1);
		Prop[] drops = Enumerable.Range(0, 2000).Select(_ => NpcPropConfig.Instance.RandomNpcProp(1)).ToArray();
		// Unit 1 (Resources/NpcPropConfig.xml): prop 1 at 0.2, prop 2 at 0.1, nothing otherwise.
		Assert.InRange(drops.Count(p => p == null), 1300, 1500);
		Assert.InRange(drops.Count(p => p != null && p.prop_id == 1), 320, 480);
		Assert.InRange(drops.Count(p => p != null && p.prop_id == 2), 140, 260);
		Assert.All(drops.Where(p => p != null), p => Assert.Equal(1, p.npc_id));
		// Unit 6 drops prop 6 three at a time on every one of 20 draws.
		Assert.All(Enumerable.Range(0, 20).Select(_ => NpcPropConfig.Instance.RandomNpcProp(6)), p => Assert.Equal((6, 3), (p.prop_id, p.num)));
		Assert.Null(NpcPropConfig.Instance.RandomNpcProp(99));
	}

	[Fact]
	public void HintShop_EveryMoneyPropFindsItsOwnPaidItem()
	{
		foreach (MoneyProp mp in MoneyPropConfig.Instance.money_prop_list.Values)
		{
			// The name lookup must return the same instance, not an equal copy.
			Assert.Same(mp, MoneyPropConfig.Instance.getMoneyPropByPropName(mp.name));
			MoneyGold mg = MoneyGoldConfig.Instance.getMoneyGoldByItemId(mp.prop_id);
			Assert.Equal((mp.prop_id, 0), (mg.item_id, mg.gold)); // not the gift pack, which also gives gold
			Assert.True(mg.item_num > 0 && mg.product_id.Length > 0);
		}
		Assert.Null(MoneyGoldConfig.Instance.getMoneyGoldByItemId(99));
	}
}
