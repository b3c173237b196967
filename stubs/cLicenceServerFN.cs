// Stand-in for the licence server's core (CluceLicenceServerFN.cLicenceServerFN), which is not part of this
// project. It always refuses: it answers only the YouAreTheServer probe, so that the clients' scan finds the
// server, and closes every other request without an answer.
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using ClueLicenceClasses;
using Translator;

namespace CluceLicenceServerFN
{
    public class cLicenceServerFN
    {
        /// <summary>
        /// Listens on the loopback at csOtherStuff.NetworkServerPort until the thread is aborted (OnStop).
        /// A failure to listen ends the call with Result -1 and the exception in ExLic.
        /// </summary>
        public void InitTheListnerWithError(ref int Result, ref Exception ExLic, cUseful.eMode Mode)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, csOtherStuff.NetworkServerPort);
            try
            {
                listener.Start();
            }
            catch (Exception e)
            {
                Result = -1;
                ExLic = e;
                return;
            }
            Result = 0;
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        try
                        {
                            NetworkStream s = client.GetStream();
                            s.ReadTimeout = 5000;
                            cRequest re = (cRequest)new BinaryFormatter().Deserialize(s);
                            if (re != null && re.TypeOfRequest == cRequest.eTypeOfRequest.YouAreTheServer)
                                new BinaryFormatter().Serialize(s, re);
                        }
                        catch { }
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        public void KillAllPcConnected()
        {
        }

        public bool UpdateTheProgram(bool Silent)
        {
            return false;
        }
    }
}
