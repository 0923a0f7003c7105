using System;
using System.Xml.Serialization;

namespace bravomex.valvarex.shadowstrike
{
	/// <summary>
	/// Base of the data items read from the CDN's XML files.
	/// </summary>
	[Serializable]
	public class ExclusiveDataItem
	{
		[XmlAttributeAttribute]
		public string m_key;

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		/// <summary>
		/// Runs once after loading, to turn the string columns into values.
		/// </summary>
		public virtual void InitData()
		{
		}
	}
}
