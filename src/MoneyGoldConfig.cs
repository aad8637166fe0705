using System.Collections;
using System.Xml;

/// <summary>
/// What is paid for with money (Resources/MoneyGoldConfig.xml): 1 LevelShop's pack, 2..7 the gold
/// packs, 8 the revive, 9 the gift pack, 10.. one item each.
/// </summary>
public class MoneyGoldConfig
{
	public static readonly MoneyGoldConfig Instance = new MoneyGoldConfig();
	// id -> MoneyGold
	public Hashtable money_gold_list = new Hashtable();

	MoneyGoldConfig()
	{
		foreach (XmlElement e in GameData.LoadConfig("MoneyGoldConfig").SelectNodes("MoneyGold"))
		{
			MoneyGold mg = new MoneyGold();
			mg.id = GameData.GetInt(e, "id");
			mg.name = e.GetAttribute("name");
			mg.money = GameData.GetFloat(e, "money");
			mg.money_unit = e.GetAttribute("money_unit");
			mg.product_id = e.GetAttribute("product_id");
			mg.gold = GameData.GetInt(e, "gold");
			mg.item_id = GameData.GetInt(e, "item_id");
			mg.item_num = GameData.GetInt(e, "item_num");
			money_gold_list[mg.id] = mg;
		}
	}

	/// <summary>
	/// The entry that sells only this item (no gold), or null.
	/// </summary>
	public MoneyGold getMoneyGoldByItemId(int item_id)
	{
		foreach (MoneyGold mg in money_gold_list.Values)
		{
			if (mg.item_id == item_id && mg.gold == 0)
				return mg;
		}
		return null;
	}
}

public class MoneyGold
{
	public int id;
	public string name;
	// The price, shown with money_unit.
	public float money;
	public string money_unit;
	public string product_id;
	// The gold it gives.
	public int gold;
	// The prop it gives (0 for none) and how many.
	public int item_id;
	public int item_num;
}
