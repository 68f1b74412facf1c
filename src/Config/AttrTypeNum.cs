using System;

namespace Config
{
	/// <summary>
	/// A property and the amount it adds (guild skills, item and wing fashion attributes).
	/// </summary>
	[Serializable]
	public class AttrTypeNum
	{
		public string propertyType;
		public int propertyValue;
	}
}
