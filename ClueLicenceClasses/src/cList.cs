using System;

namespace ClueLicenceClasses
{
	/// <summary>
	/// A bought dictionary: its name and the order detail it comes from.
	/// </summary>
	[Serializable]
	public class cList
	{
		public string DictName = string.Empty;
		public int DetailID;

		public cList(string BoughtDictionary, int DetailID_)
		{
			DictName = BoughtDictionary;
			DetailID = DetailID_;
		}
	}
}
