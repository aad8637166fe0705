/*
 * Reads and writes the player's save as one XML element: its attributes hold the counters and
 * volume settings, and its attribute and prop children hold each prop's level and each owned prop.
 * ReadUserData reads the saved file, or Resources/UserData.xml when no save exists yet, and
 * WriteUserData writes the same shape back, so the attribute names in both must stay in step.
 * Configs come from TextAssets under Resources, and floats are written and read in invariant
 * culture.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Saves and reads the player's data (one XML file in persistentDataPath) and reads the configs
/// shipped in Resources.
/// </summary>
public class GameData
{
	private static GameData instance;
	public static GameData Instance
	{
		get
		{
			// Made on first use and then shared.
			if (instance == null)
				instance = new GameData();
			return instance;
		}
	}

	string SavePath
	{
		get { return Application.persistentDataPath + "/UserData.xml"; }
	}

	/// <summary>
	/// The root element of the XML file Resources/name.xml.
	/// </summary>
	public static XmlElement LoadConfig(string name)
	{
		XmlDocument doc = new XmlDocument();
		// The file is loaded as a TextAsset by its Resources path without the extension, as in
		// "UserData".
		doc.LoadXml((Resources.Load(name) as TextAsset).text);
		return doc.DocumentElement;
	}

	public static int GetInt(XmlElement e, string name)
	{
		// GetAttribute gives an empty string for a missing attribute, and int.Parse then throws,
		// so every read attribute must be present.
		return int.Parse(e.GetAttribute(name));
	}

	public static float GetFloat(XmlElement e, string name)
	{
		// Invariant culture reads "0.5" the same on any system locale, matching how WriteUserData
		// writes it.
		return float.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The saved player, or a new one from Resources/UserData.xml; both files have the same shape.
	/// </summary>
	public UserData ReadUserData()
	{
		XmlElement root;
		if (File.Exists(SavePath))
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(SavePath);
			root = doc.DocumentElement;
		}
		else
		{
			root = LoadConfig("UserData");
		}
		UserData u = new UserData();
		u.player_gold_num = GetInt(root, "player_gold_num");
		u.max_passed_level_id = GetInt(root, "max_passed_level_id");
		u.max_passed_sub_level_id = GetInt(root, "max_passed_sub_level_id");
		u.resurrection_num = GetInt(root, "resurrection_num");
		u.user_setting.sound_volume = GetFloat(root, "sound_volume");
		u.user_setting.music_volume = GetFloat(root, "music_volume");
		// Each attribute child sets one prop's level and ratio; each prop child adds owned props
		// through AddUserProp.
		foreach (XmlElement e in root.SelectNodes("attribute"))
			u.player_attribute.setAttributeByPropId(GetInt(e, "prop_id"), GetInt(e, "level"), GetFloat(e, "ratio"));
		foreach (XmlElement e in root.SelectNodes("prop"))
			u.AddUserProp(GetInt(e, "prop_id"), GetInt(e, "num"), GetFloat(e, "ratio"));
		return u;
	}

	public void WriteUserData()
	{
		UserData u = UserData.Instance;
		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement("UserData");
		doc.AppendChild(root);
		root.SetAttribute("player_gold_num", u.player_gold_num.ToString());
		root.SetAttribute("max_passed_level_id", u.max_passed_level_id.ToString());
		root.SetAttribute("max_passed_sub_level_id", u.max_passed_sub_level_id.ToString());
		root.SetAttribute("resurrection_num", u.resurrection_num.ToString());
		root.SetAttribute("sound_volume", u.user_setting.sound_volume.ToString(CultureInfo.InvariantCulture));
		root.SetAttribute("music_volume", u.user_setting.music_volume.ToString(CultureInfo.InvariantCulture));
		foreach (DictionaryEntry d in u.player_attribute.prop_levels)
		{
			PropLevel pl = (PropLevel)d.Value;
			// Keys of prop_levels are prop ids, cast to int.
			AddEntry(root, "attribute", (int)d.Key, "level", pl.level, pl.ratio);
		}
		foreach (UserProp p in u.user_props.Values)
			AddEntry(root, "prop", p.prop_id, "num", p.num, p.ratio);
		// Overwrites any earlier save at SavePath.
		doc.Save(SavePath);
	}

	void AddEntry(XmlElement root, string tag, int prop_id, string count_name, int count, float ratio)
	{
		// AddEntry(root, "prop", 3, "num", 2, 1f) appends a prop element with prop_id 3, num 2 and
		// ratio 1.
		XmlElement e = root.OwnerDocument.CreateElement(tag);
		e.SetAttribute("prop_id", prop_id.ToString());
		e.SetAttribute(count_name, count.ToString());
		e.SetAttribute("ratio", ratio.ToString(CultureInfo.InvariantCulture));
		root.AppendChild(e);
	}
}
