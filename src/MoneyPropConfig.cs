using System.Collections;
using System.Xml;

/// <summary>
/// The items MoneyShop sells for gold (Resources/MoneyPropConfig.xml): ids 1..6.
/// </summary>
public class MoneyPropConfig
{
	public static readonly MoneyPropConfig Instance = new MoneyPropConfig();
	// id -> MoneyProp
	public Hashtable money_prop_list = new Hashtable();

	MoneyPropConfig()
	{
		foreach (XmlElement e in GameData.LoadConfig("MoneyPropConfig").SelectNodes("MoneyProp"))
		{
			MoneyProp mp = new MoneyProp();
			mp.id = GameData.GetInt(e, "id");
			mp.prop_id = GameData.GetInt(e, "prop_id");
			mp.name = e.GetAttribute("name");
			mp.desc = e.GetAttribute("desc");
			mp.cost = GameData.GetInt(e, "cost");
			mp.unit = e.GetAttribute("unit");
			mp.num = GameData.GetInt(e, "num");
			mp.ratio = GameData.GetFloat(e, "ratio");
			money_prop_list[mp.id] = mp;
		}
	}

	public MoneyProp getMoneyPropByPropName(string name)
	{
		foreach (MoneyProp mp in money_prop_list.Values)
		{
			if (mp.name == name)
				return mp;
		}
		return null;
	}
}

public class MoneyProp
{
	public int id;
	// The player's prop it adds to (UserData.AddUserProp).
	public int prop_id;
	public string name;
	public string desc;
	// In gold.
	public int cost;
	public string unit;
	// How many one purchase adds.
	public int num;
	public float ratio;
}
