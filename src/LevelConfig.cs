using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The levels (Resources/LevelConfig.xml): every level has max_sub_level_num sub-levels.
/// </summary>
public class LevelConfig
{
	public static readonly LevelConfig Instance = new LevelConfig();
	public int max_sub_level_num;
	// "level_sub" -> SubLevelInfo
	Hashtable sub_level_list = new Hashtable();

	LevelConfig()
	{
		XmlElement root = GameData.LoadConfig("LevelConfig");
		max_sub_level_num = GameData.GetInt(root, "max_sub_level_num");
		foreach (XmlElement e in root.SelectNodes("SubLevel"))
		{
			SubLevelInfo info = new SubLevelInfo();
			info.level_id = GameData.GetInt(e, "level_id");
			info.sub_level_id = GameData.GetInt(e, "sub_level_id");
			foreach (XmlElement n in e.SelectNodes("Npc"))
			{
				SubLevelNpc npc = new SubLevelNpc();
				npc.npc_id = GameData.GetInt(n, "npc_id");
				npc.num = GameData.GetInt(n, "num");
				npc.scale = GameData.GetFloat(n, "scale");
				info.npc_list.Add(npc);
			}
			sub_level_list[info.level_id + "_" + info.sub_level_id] = info;
		}
	}

	public SubLevelInfo getSubLevel(int level_id, int sub_level_id)
	{
		return (SubLevelInfo)sub_level_list[level_id + "_" + sub_level_id];
	}

	/// <summary>
	/// The sub-level after the given passed one (0/0: none passed gives 1/1); past the last one,
	/// the last one.
	/// </summary>
	public Hashtable getNextLevelAndSubLevelId(int level_id, int sub_level_id)
	{
		// Zero-based index of the next sub-level, counted over all levels.
		int next = System.Math.Max(level_id - 1, 0) * max_sub_level_num + sub_level_id;
		next = System.Math.Min(next, sub_level_list.Count - 1);
		Hashtable info = new Hashtable();
		info["next_level_id"] = next / max_sub_level_num + 1;
		info["next_sub_level_id"] = next % max_sub_level_num + 1;
		return info;
	}
}

public class SubLevelInfo
{
	public int level_id;
	public int sub_level_id;
	// The units the sub-level sends.
	public List<SubLevelNpc> npc_list = new List<SubLevelNpc>();
}

public class SubLevelNpc
{
	public int npc_id;
	public int num;
	// Above 1 the units are made stronger (NPC.ChangeAttribute).
	public float scale;
}
