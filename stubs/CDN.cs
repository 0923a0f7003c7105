// Replacement for the maker's CDN client, which can't be had: objects deserialised from the XML of
// the CDN files that the game ships (RGPlugins.PluginsManager.GetFileData).
using System;
using System.IO;
using System.Xml.Serialization;
using RGPlugins;

public class iCDN
{
	/// <summary>
	/// Null when there is no such file.
	/// </summary>
	public object GetObject(string _path, Type _type)
	{
		string _data = PluginsManager.GetFileData(_path);
		return null == _data ? null : new XmlSerializer(_type).Deserialize(new StringReader(_data));
	}
}
