using System;
using System.Collections;
using System.IO;
using System.Net;

namespace ClueLicenceServerConnector
{
	public class NetworkBrowser
	{
		public NetworkBrowser()
		{
		}

		/// <summary>
		/// The host names this machine knows from its hosts file (IPv4 entries), loopback names left out
		/// (the scanner adds those itself). The list is empty when there is no such file.
		/// </summary>
		public ArrayList getNetworkComputers()
		{
			ArrayList l = new ArrayList();
			string sHosts = Environment.OSVersion.Platform == PlatformID.Unix
				? "/etc/hosts"
				: Path.Combine(Environment.SystemDirectory, @"drivers\etc\hosts");
			try
			{
				foreach (string line in File.ReadAllLines(sHosts))
				{
					string[] parts = line.Split('#')[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					IPAddress ip;
					if (parts.Length < 2 || !IPAddress.TryParse(parts[0], out ip) || ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || IPAddress.IsLoopback(ip))
					{ continue; }
					for (int i = 1; i < parts.Length; i++)
					{
						if (!l.Contains(parts[i]))
						{ l.Add(parts[i]); }
					}
				}
			}
			catch
			{}
			return l;
		}
	}
}
