using System.Collections.Generic;
using System.Xml;

/// <summary>
/// What a dead unit drops (Resources/NpcPropConfig.xml): each entry has a chance for its npc_id.
/// </summary>
public class NpcPropConfig
{
	public static readonly NpcPropConfig Instance = new NpcPropConfig();
	List<Prop> prop_list = new List<Prop>();

	NpcPropConfig()
	{
		foreach (XmlElement e in GameData.LoadConfig("NpcPropConfig").SelectNodes("Prop"))
		{
			Prop p = new Prop();
			p.npc_id = GameData.GetInt(e, "npc_id");
			p.chance = GameData.GetFloat(e, "chance");
			p.prop_id = GameData.GetInt(e, "prop_id");
			p.num = GameData.GetInt(e, "num");
			prop_list.Add(p);
		}
	}

	/// <summary>
	/// One roll over the unit's entries; null when it drops nothing.
	/// </summary>
	public Prop RandomNpcProp(int npc_id)
	{
		float r = UnityEngine.Random.Range(0f, 1f);
		foreach (Prop p in prop_list)
		{
			if (p.npc_id != npc_id)
				continue;
			if (r < p.chance)
				return p;
			r -= p.chance;
		}
		return null;
	}
}

public class Prop
{
	public int npc_id;
	public float chance;
	// 1..6, see NPC.PropIdToObjectBufferId.
	public int prop_id;
	public int num;
}
