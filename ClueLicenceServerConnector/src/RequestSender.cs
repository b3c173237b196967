/*
 * Sends one cRequest to a licence server over TCP and returns the server's reply, or null. The
 * request is serialized with BinaryFormatter into a byte array and written to the client stream,
 * and then a cRequest is deserialized from the same stream. The public overloads start an attempt
 * counter at zero. The private overload uses that counter to retry a failed read once. If the
 * retry also fails, it falls back to the last RedirectTo reply, which is kept in a static field
 * shared by all instances.
 */
using System;
using System.IO;

using Translator;
using ClueLicenceClasses;

using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;

namespace ClueLicenceServerConnector
{
	public class RequestSender
	{
		public Exception LastError;
		/// <summary>
		/// Holds the last RedirectTo reply received by any instance. It becomes the result when the
		/// retried read fails and nothing was deserialized.
		/// </summary>
		private static cRequest g_LastReRequest;
		#region private methods
		/// <summary>
		/// Stores the exception in LastError before logging it, so a caller can inspect the failure
		/// after Send_ returns null.
		/// </summary>
		private void WriteError(Exception err)
		{
			LastError=err;
			csOtherStuff.WriteError_Clue_Documents(err);
		}
		#endregion

        static RequestSender()
        {

        }

        public RequestSender()
        {

        }

		public cRequest Send_(cRequest re, string IpAddress_, int Port_)
        {
            return Send_(re, IpAddress_, Port_, 0);
        }
        /// <summary>
        /// A Timeout_ of zero or less is replaced by csOtherStuff.TCPTimeoutLong inside the private
        /// overload.
        /// </summary>
        public cRequest Send_(cRequest re, string IpAddress_, int Port_, int Timeout_)
        {
			int i=0;
            return this.Send_(ref i, re, IpAddress_, Port_, Timeout_ );
        }

        private cRequest Send_(ref int Iterator_, cRequest re, string IpAddress_, int Port_)
        {
            return Send_(ref Iterator_, re, IpAddress_, Port_, 0);
        }
        private cRequest Send_(ref int Iterator_, cRequest re, string IpAddress_, int Port_, int Timeout_)
        {
            // Counts this attempt: 1 for the call from a public overload and 2 for the retry. The
            // read-failure handler below uses this count to choose between retrying and falling
            // back.
            Iterator_+=1;

            cRequest rback = null; 

            try
            {
                if (Timeout_ <= 0)
                { Timeout_ = csOtherStuff.TCPTimeoutLong; }

                // The client is used only if it reports Connected. Otherwise nothing is sent and
                // null is returned.
                TcpClient tcpc = cMyTcpClient.GiveMeTcpClient(Timeout_, IpAddress_);            
                
                Translator.csMessageBoxx.Show(true, "Send to tcp " + IpAddress_ + " at port " + Port_ + " " + tcpc.Connected);

                if (tcpc.Connected)
                {
                    using(Stream s = tcpc.GetStream())
                    {
                        #region send
                        //Take a request, serialize it and send it to the server.
                        byte[] requestBytes = null;

                        BinaryFormatter bin=new BinaryFormatter();
                        using(MemoryStream m=new MemoryStream()) 
                        {
                            // The whole request is serialized into memory first, so it goes to the
                            // socket in a single Write call.
                            bin.Serialize(m,re);
                            requestBytes=m.ToArray();
                            m.Close();
                        }

                        s.Write(requestBytes, 0, requestBytes.Length);
                        #endregion

                        #region receive
                        //Here: we wait something back.
                        #region ReadTimeOut
                        if (s.CanRead)
                        {
                            // The read timeout comes from TCPTimeoutLong, not Timeout_, so a short
                            // timeout from the caller does not shorten the wait for the reply.
                            if (csOtherStuff.TCPTimeoutLong > 0)
                            { s.ReadTimeout = csOtherStuff.TCPTimeoutLong; }
                        #endregion

                            try
                            {
                                BinaryFormatter bar = new BinaryFormatter();
                                rback = (cRequest)bar.Deserialize(s);

                                // Redirect replies are cached so that a later failed read can
                                // still return an answer.
                                if(rback!=null && rback.TypeOfRequest==cRequest.eTypeOfRequest.RedirectTo)
                                {
                                    g_LastReRequest = rback;
                                }
                            }
                            catch (Exception e)
                            {
								// On the first attempt (Iterator_ 1), a failed read sends the
								// request again on a new connection with the default timeout. If
								// that attempt (Iterator_ 2) also fails, the error is logged and
								// the cached redirect, which may be null, is returned.
								if(Iterator_>1)
								{
									WriteError(e);

									//Re use the good request then.
									if(rback==null)
									{ rback = g_LastReRequest; }
								}
								else
								{
									rback = Send_(ref Iterator_, re, IpAddress_, Port_);
								}
                            }
                        }

                        if (s != null)
                        {
                            try
                            {
                                s.Close();
                                s.Dispose();
                            }
                            catch (Exception e)
                            {
                                WriteError(e);
                            }
                        }
                        #endregion
                    }
                }
                tcpc.Close();  
            }
            catch(Exception e)
            {
				WriteError(e); 
			}
			// Null when the client did not connect, when sending threw, or when both reads failed
			// and no redirect was cached.
			return rback; 
		}
	}
}
