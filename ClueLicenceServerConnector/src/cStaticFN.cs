using System;

namespace ClueLicenceServerConnector
{
	/// <summary>
	/// Scan state shared by the scanning thread and the fWaitScan window's thread.
	/// </summary>
	public static class cStaticFN
	{
		public enum eScanWaiting { NoWait, Waiting, Loading, Stopped, Ended };

		public static volatile eScanWaiting bScanWaiting = eScanWaiting.NoWait;
		// Stage of the scan, shown by the wait window.
		public static volatile string CurrentTextToAdd = string.Empty;
	}
}
