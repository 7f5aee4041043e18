using UnityEngine;
using System.Xml;

/// <summary>
/// Reads the game's settings from Resources/CustomData/GameData.
/// </summary>
public class GameDataReader : Singleton<GameDataReader> {
    // The number of levels in a series.
    public int getTotalLevels()
    {
        TextAsset textData = Resources.Load("CustomData/GameData") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textData.text);
        return int.Parse(xmlDoc.DocumentElement["totalLevels"].InnerText);
    }
}
