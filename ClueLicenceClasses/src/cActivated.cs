using System;

namespace ClueLicenceClasses
{
	/// <summary>
	/// A dictionary already activated on this PC.
	/// </summary>
	[Serializable]
	public class cActivated
	{
		public string Name = string.Empty;
	}
}
