using System.Collections;
using System.Xml;

/// <summary>
/// The gold-shop upgrades (Resources/GoldPropConfig.xml): props 11..16, each with its levels.
/// </summary>
public class GoldPropConfig
{
	public static readonly GoldPropConfig Instance = new GoldPropConfig();
	// prop_id -> GoldProp
	public Hashtable gold_prop_list = new Hashtable();

	GoldPropConfig()
	{
		foreach (XmlElement e in GameData.LoadConfig("GoldPropConfig").SelectNodes("GoldProp"))
		{
			GoldProp gp = new GoldProp();
			gp.prop_id = GameData.GetInt(e, "prop_id");
			gp.name = e.GetAttribute("name");
			gp.unit = e.GetAttribute("unit");
			foreach (XmlElement l in e.SelectNodes("PropLevel"))
			{
				PropLevel pl = new PropLevel();
				pl.level = GameData.GetInt(l, "level");
				pl.cost = GameData.GetInt(l, "cost");
				pl.ratio = GameData.GetFloat(l, "ratio");
				gp.levels[pl.level] = pl;
			}
			gp.max_level = gp.levels.Count;
			gold_prop_list[gp.prop_id] = gp;
		}
	}

	public PropLevel GetGoldPropByPropAndLevel(int prop_id, int level)
	{
		return (PropLevel)((GoldProp)gold_prop_list[prop_id]).levels[level];
	}
}

public class GoldProp
{
	public int prop_id;
	public string name;
	public string unit;
	public int max_level;
	// level (1..max_level) -> PropLevel
	public Hashtable levels = new Hashtable();
}

/// <summary>
/// A level of an upgrade: its cost in gold and the ratio applied to the base attribute (level 0,
/// not upgraded, is ratio 1).
/// </summary>
public class PropLevel
{
	public int level;
	public int cost;
	public float ratio;
}
