using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads the ship tables from Resources/Xml, and reads and writes the player's save files under
/// Application.persistentDataPath.
/// </summary>
public class XmlParsing_Script
{
    public List<ShipTierData> ReadShipData()
    {
        return ReadTable<List<ShipTierData>>("Xml/ShipData");
    }

    public List<ShipTierVal> ReadShipVal()
    {
        return ReadTable<List<ShipTierVal>>("Xml/ShipVal");
    }

    /// <summary>
    /// Entry n is ShipData entry n + 1. Without a save the player owns ship 1 only.
    /// </summary>
    public List<UserShipData> Read_UserShipData()
    {
        if (File.Exists(SavePath("UserShipData")))
        {
            return ReadSave<List<UserShipData>>("UserShipData");
        }

        List<UserShipData> UserShipData = new List<UserShipData>();
        int ShipCount = ReadShipData().Count;
        for (int ArrayNum = 1; ArrayNum < ShipCount; ArrayNum++)
        {
            UserShipData Data = new UserShipData();
            Data.Have = ArrayNum == 1 ? 1 : 0;
            Data.Check = Data.Have;
            UserShipData.Add(Data);
        }
        return UserShipData;
    }

    /// <summary>
    /// Without a save: no coins, no score, ship 1, first time, and a reward time long ago.
    /// </summary>
    public UserValData Read_UserValData()
    {
        if (File.Exists(SavePath("UserValData")))
        {
            return ReadSave<UserValData>("UserValData");
        }

        UserValData Data = new UserValData();
        Data.LastUseShip = 1;
        return Data;
    }

    public void Save_UserShipData(List<UserShipData> UserShipData)
    {
        WriteSave("UserShipData", UserShipData);
    }

    public void Save_UserValData(UserValData UserValData)
    {
        WriteSave("UserValData", UserValData);
    }

    T ReadTable<T>(string Path)
    {
        return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(Resources.Load<TextAsset>(Path).text));
    }

    T ReadSave<T>(string Name)
    {
        using (FileStream Stream = File.OpenRead(SavePath(Name)))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(Stream);
        }
    }

    void WriteSave<T>(string Name, T Data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream Stream = File.Create(SavePath(Name)))
        {
            new XmlSerializer(typeof(T)).Serialize(Stream, Data);
        }
    }

    string SavePath(string Name)
    {
        return Path.Combine(Application.persistentDataPath, Name + ".xml");
    }
}
