using System.Collections;
using System.Xml;

/// <summary>
/// The player's data; GameData saves it and reads it back.
/// </summary>
public class UserData
{
	private static UserData instance;
	public static UserData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameData.Instance.ReadUserData();
				instance.player_attribute.RefreshAttributes();
			}
			return instance;
		}
	}

	public int player_gold_num;
	// The last sub-level passed; 0/0 before any.
	public int max_passed_level_id;
	public int max_passed_sub_level_id;
	public int resurrection_num;
	public UserSetting user_setting = new UserSetting();
	public PlayerAttribute player_attribute = new PlayerAttribute();
	// prop_id -> UserProp
	public Hashtable user_props = new Hashtable();

	public void setPassedUserLevelAndSubLevelId(int level_id, int sub_level_id)
	{
		if (level_id > max_passed_level_id || (level_id == max_passed_level_id && sub_level_id > max_passed_sub_level_id))
		{
			max_passed_level_id = level_id;
			max_passed_sub_level_id = sub_level_id;
		}
	}

	public UserProp GetUserProp(int prop_id)
	{
		return (UserProp)user_props[prop_id];
	}

	public UserProp AddUserProp(int prop_id, int num, float ratio)
	{
		UserProp p = GetUserProp(prop_id);
		if (p == null)
		{
			p = new UserProp();
			p.prop_id = prop_id;
			user_props[prop_id] = p;
		}
		p.num += num;
		p.ratio = ratio;
		return p;
	}
}

public class UserSetting
{
	public float sound_volume;
	public float music_volume;
}

/// <summary>
/// The player's stock of a prop bought in MoneyShop.
/// </summary>
public class UserProp
{
	public int prop_id;
	public int num;
	public float ratio;
}

/// <summary>
/// The gold-shop upgrades and the attributes derived from them: base value (Resources/UserData.xml,
/// element "base") times the ratio of the prop's level (1 when not upgraded).
/// </summary>
public class PlayerAttribute
{
	public float health;
	public float speed;
	public float armor;
	public float attack;
	// prop_id -> PropLevel (level and ratio)
	public Hashtable prop_levels = new Hashtable();

	public int getAttributeLevelByPropId(int prop_id)
	{
		PropLevel pl = (PropLevel)prop_levels[prop_id];
		return pl == null ? 0 : pl.level;
	}

	public void setAttributeByPropId(int prop_id, int level, float ratio)
	{
		PropLevel pl = new PropLevel();
		pl.level = level;
		pl.ratio = ratio;
		prop_levels[prop_id] = pl;
	}

	float Ratio(int prop_id)
	{
		PropLevel pl = (PropLevel)prop_levels[prop_id];
		return pl == null ? 1f : pl.ratio;
	}

	public void RefreshAttributes()
	{
		XmlElement b = (XmlElement)GameData.LoadConfig("UserData").SelectSingleNode("base");
		health = GameData.GetFloat(b, "health") * Ratio(11);
		speed = GameData.GetFloat(b, "speed") * Ratio(12);
		armor = GameData.GetFloat(b, "armor") * Ratio(14);
		attack = GameData.GetFloat(b, "attack") * Ratio(15);
	}
}
