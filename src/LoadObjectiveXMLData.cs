/*
 * The levels' objective targets from Resources/ObjectiveData.xml: <Level name="Level_N" time=".."
 * blueStone=".."/>, time in seconds. LoadFromXml gives 0 for a missing level or value.
 */
using System.Xml;
using UnityEngine;

public static class LoadObjectiveXMLData
{
	private static XmlDocument _doc;

	public static int LoadFromXml(string levelName, string key)
	{
		if (_doc == null)
		{
			_doc = new XmlDocument();
			_doc.LoadXml((Resources.Load("ObjectiveData") as TextAsset).text);
		}
		XmlElement level = _doc.SelectSingleNode("/Levels/Level[@name='" + levelName + "']") as XmlElement;
		int value;
		return level != null && int.TryParse(level.GetAttribute(key), out value) ? value : 0;
	}
}
