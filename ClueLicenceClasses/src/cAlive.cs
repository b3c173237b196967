using System;

namespace ClueLicenceClasses
{
	/// <summary>
	/// Who is asking: sent with a request so the service knows the client is still there.
	/// </summary>
	[Serializable]
	public class cAlive
	{
		public string IP = string.Empty;
		public string MachineGuid = string.Empty;
		public int Result;
		public string Message = string.Empty;

		public cAlive(string IP_, string MachineGuid_, int Result_, string Message_)
		{
			IP = IP_;
			MachineGuid = MachineGuid_;
			Result = Result_;
			Message = Message_;
		}
	}
}
