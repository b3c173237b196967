using System;
using System.Net.Sockets;

namespace ClueLicenceServerConnector
{
	public static class cMyTcpClient
	{
		/// <summary>
		/// Connects to Host_ at the licence service port. When no connection is made within
		/// Timeout_ milliseconds, or it fails, the client returned is not Connected.
		/// </summary>
		public static TcpClient GiveMeTcpClient(int Timeout_, string Host_)
		{
			TcpClient tc = new TcpClient();
			try
			{
				IAsyncResult ar = tc.BeginConnect(Host_, Translator.csOtherStuff.NetworkServerPort, null, null);
				if (ar.AsyncWaitHandle.WaitOne(Timeout_))
				{
					tc.EndConnect(ar);
					return tc;
				}
			}
			catch
			{}
			tc.Close();
			return new TcpClient();
		}
	}
}
