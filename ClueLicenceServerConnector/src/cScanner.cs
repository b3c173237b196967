/*
 * Finds the licence server by testing many hosts in parallel and returning the first one marked as
 * answering. Scan__ builds a candidate list from the network browser plus the local machine names,
 * and Scan_ starts one thread per host. Each thread tests its host either with a YouAreTheServer
 * request through RequestSender or by checking for its UNC path. A thread records success by
 * setting Setted to 111 in the shared g_PCS array. The caller pumps Windows messages until a host
 * succeeds, all threads finish, or 15 seconds pass, and it may then offer a WinNT workgroup scan.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Resources;

using Translator;

namespace ClueLicenceServerConnector
{
	public class cScanner
	{
		#region Private
		/// <summary>
		/// Shared with the worker threads. It is the same array the caller searches afterwards, so
		/// each thread's write-back is visible there.
		/// </summary>
		private HostInfo[] g_PCS;

		private int g_Port;
		/// <summary>
		/// Count of finished worker threads. It is raised with Interlocked because threads finish
		/// concurrently.
		/// </summary>
		private int g_Iterator;
		private bool g_tcp_scan;

		/// <summary>
		/// Set by the first thread that confirms a server, which lets the wait loop stop early.
		/// </summary>
		private bool g_ScanCompleted;
		#endregion
		public cScanner()
		{
		}

		#region private methods
		private HostInfo Scan_(HostInfo[] PCS, int Port_)
		{
			return Scan_(PCS, Port_, true);
		}
		private HostInfo Scan_(HostInfo[] PCS, int Port_, bool withTCP)
		{
			cStaticFN.CurrentTextToAdd = "A";
			HostInfo n=new HostInfo();

			int Iterator_max=PCS.Length;
			g_Iterator=0;
			g_PCS=PCS;
			g_Port=Port_;
			g_tcp_scan=withTCP;

			g_ScanCompleted=false;

			#region launch
			// Each thread receives its host and that host's index, so it can write its result back
			// into the right slot.
			for(int i=0;i<PCS.Length;i++)
			{
				System.Threading.Thread th=new System.Threading.Thread(Scan_);
				th.Start(new object[]{PCS[i], i});
			}
			#endregion

			#region wait
			DateTime D1=DateTime.Now;
			// DoEvents keeps the UI responsive while busy-waiting. Threads still running after 15
			// seconds are not waited for.
			while(!g_ScanCompleted && g_Iterator<Iterator_max && (DateTime.Now-D1).TotalSeconds<15)
			{
				Application.DoEvents();
			}
			#endregion

			// Picks the first marked host in list order, not the first to answer, so earlier
			// candidates win when several succeed.
			for(int i=0;i<PCS.Length;i++)
			{
				if(PCS[i].Setted==111)
				{
					n=PCS[i];
					break;
				}
			}
			// A default HostInfo (Setted 0, Name null) means no server was found.
			return n;
		}
        private void Scan_(object args)
        {
            bool bContinue = true;

            HostInfo pc = new HostInfo();
            int p = -1;

            try
            {
                // A malformed argument skips testing, but the thread is still counted as finished
                // below.
                pc = (HostInfo)((object[])args)[0];
                p = (int)((object[])args)[1];
            }
            catch 
            { bContinue = false; }

            if (bContinue)
            {
                try
                {
                    if (cStaticFN.bScanWaiting != cStaticFN.eScanWaiting.Stopped)
                    {
                        bool succeed_ = false;

                        if (g_tcp_scan)
                        {
                            #region tcp
                            string sGuid = new Translator.cNumericGuid().StringNumericGuid;
                            ClueLicenceClasses.cRequest rTest_ = new ClueLicenceClasses.cRequest(sGuid, ClueLicenceClasses.cRequest.eTypeOfRequest.YouAreTheServer);
                            RequestSender cl = new RequestSender();
                            ClueLicenceClasses.cRequest rback = cl.Send_(rTest_, pc.Name, g_Port, 200);
                            

                            // The reply must echo the Guid_ just generated. Any other reply, or
                            // null, counts as failure.
                            if (rback != null && rback.Guid_.Equals(sGuid))
                            { succeed_ = true; }
                            #endregion
                        }
                        else
                        {
                            #region no_tcp
                            try
                            {
                                // Combining \\ with a host name such as PC1 gives \\PC1, so
                                // success only means that path exists for Directory.Exists.
                                string ServerDirectory = System.IO.Path.Combine(@"\\", pc.Name);
                                succeed_ = Directory.Exists(ServerDirectory);
                            }
                            catch { }
                            #endregion
                        }

                        if (succeed_)
                        {
                            // HostInfo is a struct, so pc is a copy. It must be stored back into
                            // g_PCS[p] for the caller to see the mark.
                            pc.Setted = 111;
                            g_PCS[p] = pc;
                            g_ScanCompleted = true;
                        }
                    }
                }
                catch
                { }
            }
            // Runs on every path, including swallowed exceptions, so the wait loop can end once
            // all threads return.
            System.Threading.Interlocked.Increment(ref g_Iterator);
        }
		#endregion

		#region public functions
		public HostInfo Scan(string ForcedServer, string WorkGroupName, int Port_)
		{
			return Scan(ForcedServer, WorkGroupName, Port_, true, true);
		}
		public HostInfo Scan(string ForcedServer, bool WithTcpConnection)
		{
			return Scan(ForcedServer, Translator.csOtherStuff.NetworkServerPort, WithTcpConnection);
		}
		public HostInfo Scan(string ForcedServer, int Port_, bool WithTcpConnection)
		{
			return Scan(ForcedServer, string.Empty, Port_, false, WithTcpConnection);
		}
		/// <summary>
		/// When ForcedServer is given, the full scan still runs. The found host is returned only if
		/// its name matches ForcedServer case-insensitively; otherwise an empty HostInfo is
		/// returned.
		/// </summary>
		public HostInfo Scan(string ForcedServer, string WorkGroupName, int Port_, bool CanUseWorkGroupMode, bool WithTcpConnection)
		{
			HostInfo n=Scan__(WorkGroupName, Port_, CanUseWorkGroupMode, WithTcpConnection);

			if(ForcedServer!=null && ForcedServer!=string.Empty)
			{
				if(ForcedServer.Equals(n.Name,StringComparison.OrdinalIgnoreCase))
				{
					return n;
				}
				else
				{
					return new HostInfo();
				}
			}
			return n;
		}
		private HostInfo Scan__(string WorkGroupName, int Port_, bool CanUseWorkGroupMode, bool WithTcpConnection)
		{
			bool succeeded=false;

			Exception err=null;
			HostInfo n=new HostInfo();

			try
			{
				cStaticFN.CurrentTextToAdd="B";
				HostInfo[] PCS=null;

				NetworkBrowser nb_ = new NetworkBrowser();

				System.Collections.ArrayList computerList = nb_.getNetworkComputers();

				#region Add to list
				// The local DNS name goes first, so it is preferred when several hosts answer. The
				// machine name and localhost are appended as further candidates, even if they
				// duplicate it.
				try{computerList.Insert(0,System.Net.Dns.GetHostName());}
				catch{}

				try{computerList.Add(Environment.MachineName);}
				catch{}

				try{computerList.Add("localhost");}
				catch{}
				#endregion

				#region Mount list
				if(computerList!=null && computerList.Count>0)
				{
					PCS=new HostInfo[computerList.Count];
					for(int i=0;i<computerList.Count;i++)
					{
						// IP is left empty because hosts are contacted by name.
						PCS[i]=new HostInfo(Convert.ToString(computerList[i]), string.Empty);
					}
				}
				#endregion

				n=Scan_(PCS, Port_, WithTcpConnection);

			}
			catch(Exception e)
			{
				succeeded=false;
				err=e;
			}

			// Success is judged by the Setted mark alone. err only supplies text for the message
			// shown to the user.
			succeeded=(n.Setted==111);

			if(!succeeded)
			{
				string msg=string.Empty;
				if(err!=null){msg=err.Message;}

				// With workgroup mode allowed, the user decides whether to scan the workgroup.
				// Without it, a failed scan calls csMessageBoxx.KillApplication and then returns
				// an empty HostInfo.
				if(CanUseWorkGroupMode)
				{
					if(csMessageBoxx.Show(msg + "\r\n\r\n" + Translate.GetTrans("Try to find out the server throw the entire network (WorkGroup) ?"), "Scan",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
					{
						return Scan_(WorkGroupName, Port_);
					}
					else
					{
						return new HostInfo();
					}
				}
				else
				{
					csMessageBoxx.KillApplication();
					return new HostInfo();
				}
			}
			return n;
		}
		private HostInfo Scan_(string WorkGroupName_, int Port_)
		{
			int Iterator_=0;
			HostInfo[] PCS=null;

			// An empty workgroup name or a stopped scan skips the directory query and ends with an
			// empty HostInfo.
			if(WorkGroupName_!=string.Empty && cStaticFN.bScanWaiting!=cStaticFN.eScanWaiting.Stopped)
			{
				try
				{
					cStaticFN.CurrentTextToAdd="C"+WorkGroupName_+"D";

					DirectoryEntry dir;

					dir = new DirectoryEntry("WinNT://"+ WorkGroupName_);

					try
					{
						dir.Children.SchemaFilter.Add("Computer");
						// Slot 0 holds the local host, and resolved computers fill slots from 1
						// upward, so Iterator_ ends as the last filled index.
						PCS = new HostInfo[99999];
						PCS[0]=new HostInfo(System.Net.Dns.GetHostName(), System.Net.Dns.GetHostName());

                        foreach (DirectoryEntry child in dir.Children)
                        {
                            // Checks the shared stop flag between entries, so a stop request ends
                            // enumeration early.
                            if (cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Stopped)
                            { break; }

                            IPAddress ip;
                            try
                            {
                                ip = GetIPFromHostName(child.Name);
                            }
                            catch
                            { continue; }

                            if (ip == null)
                            { continue; }

                            PCS[++Iterator_] = new HostInfo(child.Name, ip.ToString());
                        }
					}
					finally
					{
						dir.Dispose();
					}
				}
				catch
				{}
			}

			// For example, with three resolvable computers Iterator_ is 3, so four slots are
			// copied and scanned over TCP. If the directory failed before the array was created,
			// PCS is null and no scan runs.
			if(PCS!=null && PCS.Length>0)
			{
				HostInfo[] PCS_=new HostInfo[Iterator_+1];
				Array.Copy(PCS,PCS_,Iterator_+1);
				return Scan_(PCS_, Port_);
			}
			return new HostInfo();
		}
		#endregion

		#region GetIP Address
		private IPAddress GetIPFromHostName(string serv) 
		{
			// This requires DNS lookup service; returns null when the name cannot be resolved.
			try
			{
				IPHostEntry iph = Dns.GetHostEntry(serv);

				// A multi-homed server has more than one address: use the 1st one.
				return iph.AddressList[0];
			}
			catch
			{return null;}
		}
		#endregion

		#region Structure
		/// <summary>
		/// Setted is 0 from the constructor or default value, and 111 once a scan thread has
		/// confirmed the host.
		/// </summary>
		public struct HostInfo
		{
			public HostInfo(string Name_, string IP_)
			{
				Setted=0;
				Name=Name_;
				IP=IP_;
			}
			public string Name;
			public string IP;
			public int Setted;
		}
		#endregion
	}
}
