using System.Collections;
using System.Xml;

/// <summary>
/// The unit table (Resources/NPC.xml).
/// </summary>
public class NpcConfig
{
	public static readonly NpcConfig Instance = new NpcConfig();
	// npc_id -> NpcInfo
	public Hashtable npc_list = new Hashtable();

	NpcConfig()
	{
		foreach (XmlElement e in GameData.LoadConfig("NPC").SelectNodes("Npc"))
		{
			NpcInfo info = new NpcInfo();
			info.npc_id = GameData.GetInt(e, "npc_id");
			info.name = e.GetAttribute("name");
			info.blood = GameData.GetFloat(e, "blood");
			info.damage = GameData.GetFloat(e, "damage");
			info.boss = GameData.GetInt(e, "boss");
			info.object_id = GameData.GetInt(e, "object_id");
			npc_list[info.npc_id] = info;
		}
	}
}

public class NpcInfo
{
	public int npc_id;
	public string name;
	public float blood;
	public float damage;
	// 1 for a boss.
	public int boss;
	// ObjectBuffer pool id of the unit's prefab.
	public int object_id;
}
