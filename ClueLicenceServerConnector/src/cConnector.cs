/*
 * Gets licence data from the licence service over the network, working out the server address
 * first if none is known. The IpAddress_ getter caches its address in sIpAddress, and CreteRequest
 * can overwrite that field from a host dialog, so later sends go to the new address. Post_Recev
 * reads IpAddress_ on every send, so the first request can start the scan and host prompt.
 * CreteRequest sends a first admin request, filters the dictionary list it gets back, and turns
 * the request into a dictionary licence request. It then sends the final request and copies the
 * answer's fields into its ref arguments.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ClueLicenceClasses;

namespace ClueLicenceServerConnector {
	public class cConnector {
		/// <summary>
		/// Taken once when the object is built and used for the scan, for every send and in place
		/// of "##" in the error text.
		/// </summary>
		int iAppPort = Translator.csOtherStuff.NetworkServerPort;
		string sIpAddress = string.Empty;

		#region Constructores
		public cConnector( string sIpAddress__ ) {
			sIpAddress = sIpAddress__;
		} 
		#endregion

		/// <summary>
		/// Returns the cached address if there is one. Otherwise it tries the stored server
		/// setting, then a network scan, then the host dialog, in that order.
		/// </summary>
		public string IpAddress_ {
			get {
				if( sIpAddress == null ) {
					sIpAddress = string.Empty;
				}
				if( sIpAddress == string.Empty ) {
					//Miramos escabeo por red privada o punto a punto
					cScanner.HostInfo spc;
					bool OK = false;
					string sTemp;
					// The setting is read again on each pass. The loop ends only by a return or
					// once the setting is non-empty.
					while( ( sTemp = Translator.csOtherStuff.NetworkServer ) == string.Empty ) {
						ScanWaiting();
						try {
							// A failed scan falls back to the default struct, whose Setted is 0,
							// so it counts as no server found.
							spc = new cScanner().Scan( "0xd5197129", iAppPort, true );
						}
						catch {
							spc = default( cScanner.HostInfo );
						}
						// A scan counts as a found server only when Setted carries this exact
						// marker value.
						if( spc.Setted == 0x6F ) {
							OK = true;
							sIpAddress = spc.Name;
						}
						// Pumps UI messages until the shared flag set by ScanWaiting is no longer
						// Loading, then resets it to NoWait for the next scan.
						while( cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Loading ) {
							Application.DoEvents();
						}
						cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.NoWait;

						if( !OK ) {
							using( fHost fh = new fHost() ) {
								while( !OK ) {

									DialogResult dr = fh.ShowDialog();

									if( dr == DialogResult.OK ) {
										// Text of two or more characters is accepted. The continue
										// goes back to the while (!OK) test, so shorter text just
										// shows the dialog again.
										sTemp = fh.eIP.Text;
										try {
											if( sTemp != null && sTemp.Length >= 2 ) {
												OK = true;
												sIpAddress = sTemp;
											}
											continue;
										}
										catch {
											OK = false;
										}
									} else if( dr == DialogResult.Retry ) {
										// Retry leaves the dialog loop with OK still false, so the
										// outer loop reads the setting again and runs a new scan.
										break;
									} else if( dr == DialogResult.Cancel ) {
										Process.GetCurrentProcess().Kill();
									}


								}//While
							}//using
						}
						if( OK ) {
							return sIpAddress;
						}
					} // Siempre con While
					// Reached only once the stored setting is non-empty, and that value is cached.
					sIpAddress = sTemp;
				}
				return sIpAddress;
			}
		}
		private void ScaningNetWordkLoad() {
			fWaitScan fws = new fWaitScan();
			fws.Go();
		}
		/// <summary>
		/// The flag is set before the thread starts, so the wait loop in IpAddress_ sees Loading
		/// even if the thread has not run yet.
		/// </summary>
		public void ScanWaiting() {
			cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Loading;
			new Thread( new ThreadStart( ScaningNetWordkLoad ) ).Start();
		}

		#region Comunicaciones con el Servicio de Licencias
		/// <summary>
		/// With a null PrevRequest nothing is sent and null is returned. For
		/// AdminCreateLicencedCopy or AdminPing, a probe request of the same type is sent first,
		/// using a fresh guid. Every other type is sent as is.
		/// </summary>
		public cRequest CreteRequest( ref string DictPath, ref string WindowsServiceServerIP
			, ref cRequest PrevRequest
			, ref DateTime UntilValidDateSoftware
			, ref string CustomerName, ref DateTime PcRowInserted
			, ref bool isDemoVersion
			, ref string[] BuyedDicts
		) {
			cRequest cr = null;
			if( PrevRequest != null ) {
				string sGuid = new Translator.cNumericGuid().StringNumericGuid;
				string sNewGuid = new Translator.cNumericGuid().StringNumericGuid;
				if( PrevRequest.TypeOfRequest == cRequest.eTypeOfRequest.AdminCreateLicencedCopy
					|| PrevRequest.TypeOfRequest == cRequest.eTypeOfRequest.AdminPing
				) {
					Exception EConnection = null;
					cRequest firstRequest = new cRequest( sGuid, PrevRequest.TypeOfRequest );
					cRequest AnswerFromServer = Post_Recev( firstRequest, out EConnection );
					// A null answer means no reply came. Yes asks for a new address, and Retry
					// shows the waiting form again. Both then call this method again with the same
					// ref arguments. Any other answer ends the process.
					if( AnswerFromServer == null ) {
						string sError;
						sError = Translator.Translate.GetTrans( "No se ha encontrado ningún Servidor\r\nen la IP" );
						sError = sError + IpAddress_ + " (ERROR:1)." + Environment.NewLine;
						sError = sError + "- " + Translator.Translate.GetTrans( "Quizá no haya ningún Servidor" ) + " "
							+ Environment.NewLine;
						sError = sError + "O el puerto esté cerrado\r\n^" + Translator.csOtherStuff.ErrorWithSocketError_MaxString( EConnection )
							+ "^\r\n" + Environment.NewLine;
						sError += Translator.Translate.GetTrans( "La aplicación que está intentando abrir necesita conectarse al servicio de licencias del software, para comprobar su licencia y abrirse. Por favor, compruebe que haya algún servidor o servicio de licencias en línea.\r\nPara obtener ayuda puede consultar el Manual de Programador.\r\nQuiere reintentar?" );
						sError = sError.Replace( "##", System.Convert.ToString( iAppPort ) );
						Translator.csOtherStuff.Waiting_form_IsVisible = false;
						DialogResult dr = Translator.csMessageBoxx.Show( "No se ha encontrado servidor.\r\n" + sError
										, "Aviso"
										, MessageBoxButtons.YesNoCancel
										, MessageBoxIcon.Question
										, true, false, false
									);
						// Reintentar o YES por IP
						if( dr == DialogResult.Retry || dr == DialogResult.Yes ) {
							if( dr == DialogResult.Yes ) {
								using( fHost fh = new fHost() ) {
									fh.ShowDialog();
									sIpAddress = fh.eIP.Text;
								}
							} else {
								Translator.csOtherStuff.Waiting_form_IsVisible = true;
							}
							return CreteRequest( ref DictPath, ref WindowsServiceServerIP
								, ref PrevRequest
								, ref UntilValidDateSoftware
								, ref CustomerName, ref PcRowInserted
								, ref isDemoVersion, ref BuyedDicts
							);
						} else {
							Process.GetCurrentProcess().Kill();
						}
					} else {
						// The selection dialog is used only when the answer carries the probe's
						// guid and the create type.
						if( AnswerFromServer.Guid_.Equals( sGuid )
							 && AnswerFromServer.TypeOfRequest == cRequest.eTypeOfRequest.AdminCreateLicencedCopy
						) {
							using( fDictionaryList frmDictionaryList = new fDictionaryList() ) {
								// Drops dictionaries the client already has activated from the
								// offered list and closes the gaps.
								Clear_DictionaryList( ref PrevRequest, ref AnswerFromServer ); // eliminamos los generados.
								if( AnswerFromServer.AvaibleDictionariesList != null
										&& AnswerFromServer.AvaibleDictionariesList.Length > 0
								) {
									// This is the same array as AvaibleDictionariesList, so the
									// nulling below changes the answer's list too.
									cList[] ListOf_AvailableDictionaries = AnswerFromServer.AvaibleDictionariesList;
									if( PrevRequest != null
										&& PrevRequest.DictionariesChoosed != null
										&& PrevRequest.DictionariesChoosed.Length > 0
									) {
										// Also hides offered dictionaries already chosen in
										// PrevRequest, matching names case-insensitively.
										for( int i = 0; i < PrevRequest.DictionariesChoosed.Length; i++ ) {
											for( int j = 0; j < AnswerFromServer.AvaibleDictionariesList.Length; j++ ) {
												if( AnswerFromServer.AvaibleDictionariesList[j] != null
													&& PrevRequest.DictionariesChoosed[i].DictName.Equals(
													AnswerFromServer.AvaibleDictionariesList[j].DictName, StringComparison.OrdinalIgnoreCase )
												) {
													ListOf_AvailableDictionaries[j] = null; // Anulamos el que ya tenemos.
												}
											}
										}
									}
									frmDictionaryList.TheList = ListOf_AvailableDictionaries;

									// The dialog is shown only if at least one entry is left after
									// filtering; otherwise the user is warned instead.
									if( frmDictionaryList.TheList_DictCount > 0 ) {
										if( frmDictionaryList.ShowDialog() == DialogResult.OK ) {
											if( PrevRequest != null ) {
												// After OK, the request becomes a dictionary licence
												// request for the selected entries, and any
												// activated ones are nulled out.
												PrevRequest.TypeOfRequest = cRequest.eTypeOfRequest.GetLicenceRequestOfDictionaries;
											} else {
												PrevRequest = new cRequest( sNewGuid, cRequest.eTypeOfRequest.GetLicenceRequestOfDictionaries );
											}
											PrevRequest.DictionariesChoosed = frmDictionaryList.TheSelectedList;
											Clear_DictionaryList( ref PrevRequest );
										}
									} else {
										PrevRequest.DictionariesChoosed = null;
										Translator.csMessageBoxx.Show( "Ya no hay más diccionarios disponibles.\r\n"
												+ Translator.Translate.GetTrans( Thread.CurrentThread.CurrentUICulture.Parent.Name, "¿Para qué desea crearse las claves?" )
												, "Aviso"
												, MessageBoxButtons.OK
												, MessageBoxIcon.Warning
											);
									}
								} // ENd If 
							}
						}
						 //----------------------------------------------
						if( AnswerFromServer.TypeOfRequest == cRequest.eTypeOfRequest.AdminPing
						) {
							// A ping answer is not shown to the user. Every dictionary left after
							// filtering is requested at once.
							Clear_DictionaryList( ref PrevRequest, ref AnswerFromServer ); // eliminamos los generados.
							if( AnswerFromServer.AvaibleDictionariesList != null
										&& AnswerFromServer.AvaibleDictionariesList.Length > 0
								) {
								if( PrevRequest != null ) {
									PrevRequest.TypeOfRequest = cRequest.eTypeOfRequest.GetLicenceRequestOfDictionaries;
								} else {
									PrevRequest = new cRequest( sNewGuid, cRequest.eTypeOfRequest.GetLicenceRequestOfDictionaries );
								}
								PrevRequest.DictionariesChoosed = AnswerFromServer.AvaibleDictionariesList;
								Clear_DictionaryList( ref PrevRequest ); // Luego lo pasamos a Null-
							}
						}
					}
				}//FIn if
				// Siempre se comunica con el servidor,
				if( PrevRequest != null ) {
					// If the selection dialog was cancelled, PrevRequest keeps its admin type and
					// is sent unchanged.
					cr = Post_Recev( PrevRequest );
				}
				if( cr != null ) {
					DictPath = cr.ServerDictionaryPath;
					// This can be the address just typed in the host dialog, since the fallback
					// path above writes sIpAddress.
					WindowsServiceServerIP = IpAddress_;
					UntilValidDateSoftware = cr.UntilValidDateSoftware;
					CustomerName = cr.CustomerName;
					PcRowInserted = cr.PcRowInserted;
					isDemoVersion = cr.ImDemoVersion;
				}
			}//Fin if
			// When the server reports too many connected machines, the chosen list is cleared, a
			// warning is shown and the application is ended.
			if( cr != null && cr.MaxPcConnected ) {
				PrevRequest.DictionariesChoosed = null;
				Translator.csMessageBoxx.Show( "La aplicación ha llegado al máximo\r\nde equipos conectados.\r\n"
								+ Translator.Translate.GetTrans( Thread.CurrentThread.CurrentUICulture.Parent.Name, "¿Para qué desea crearse las claves?" )
								, "Aviso"
								, MessageBoxButtons.OK
								, MessageBoxIcon.Warning
								, true, string.Empty, false
							);
				Translator.csMessageBoxx.KillApplication();
			}
			return cr;
		}
		/// <summary>
		/// Nulls chosen entries whose name matches an activated one. The nulls stay in place and
		/// the array length does not change.
		/// </summary>
		private void Clear_DictionaryList( ref cRequest PrevRequest ) {
			if( PrevRequest.Activated != null && PrevRequest.Activated.Length > 0 ) {
				if( PrevRequest.DictionariesChoosed != null && PrevRequest.DictionariesChoosed.Length > 0 ) {
					for( int i = 0; i < PrevRequest.Activated.Length; i++ ) {
						for( int j = 0; j < PrevRequest.DictionariesChoosed.Length; j++ ) {
							if( PrevRequest.DictionariesChoosed[j] != null
								&& PrevRequest.Activated[i].Name.Equals(
								PrevRequest.DictionariesChoosed[j].DictName, StringComparison.OrdinalIgnoreCase )
							) {
								PrevRequest.DictionariesChoosed[j] = null; // Anulamos el que ya tenemos.
							}
						}
					}
				}//FIn if
			}
		}
		/// <summary>
		/// Nulls offered entries that are already activated, then compacts the list. Example: [A,
		/// B, C] with B activated becomes [A, null, C], Cnt ends at 1, and the list is [A, C]. The
		/// compaction also runs when PrevRequest is null and drops nulls sent by the server. If no
		/// entry is left, the list becomes null.
		/// </summary>
		private void Clear_DictionaryList( ref cRequest PrevRequest, ref cRequest AnswerFromServer ) {
			if( PrevRequest != null && PrevRequest.Activated != null && PrevRequest.Activated.Length > 0
				&& AnswerFromServer.AvaibleDictionariesList != null && AnswerFromServer.AvaibleDictionariesList.Length > 0
			) {
				for( int j = 0; j < AnswerFromServer.AvaibleDictionariesList.Length; j++ ) {
					for( int i = 0; i < PrevRequest.Activated.Length; i++ ) {
						if( AnswerFromServer.AvaibleDictionariesList[j] != null 
							&& PrevRequest.Activated[i].Name.Equals(
						AnswerFromServer.AvaibleDictionariesList[j].DictName, StringComparison.OrdinalIgnoreCase )
						) {
							AnswerFromServer.AvaibleDictionariesList[j] = null; // Anulamos el que ya tenemos.
						}
					}
				}
			}
			if( AnswerFromServer.AvaibleDictionariesList != null && AnswerFromServer.AvaibleDictionariesList.Length > 0 ) {
				// Starts at -1 so that ++Cnt writes the first kept entry to index 0. Cnt + 1 is
				// then the number kept.
				int Cnt = -1;
				cList[] cTemp = new cList[AnswerFromServer.AvaibleDictionariesList.Length];
				for( int j = 0; j < AnswerFromServer.AvaibleDictionariesList.Length; j++ ) {
					if( AnswerFromServer.AvaibleDictionariesList[j] != null ) {
						cTemp[++Cnt] = AnswerFromServer.AvaibleDictionariesList[j];
					}
				}//Next
				if( Cnt > -1 ) {
					cList[] cTemp2 = new cList[Cnt + 1];
					Array.Copy( cTemp, cTemp2, Cnt + 1 );
					AnswerFromServer.AvaibleDictionariesList = cTemp2;
				} else {
					AnswerFromServer.AvaibleDictionariesList = null;
				}
			}
		}
		private cRequest Post_Recev( cRequest cr ) {
			Exception EConnection = null;
			return Post_Recev( cr, out EConnection );
		}
		/// <summary>
		/// Sends to the current IpAddress_, which may start the address search. EConnection gets
		/// the sender's last error even when an answer arrives. Each call writes a timestamped
		/// debug entry, with the answer dump or an empty string.
		/// </summary>
		private cRequest Post_Recev( cRequest cr, out Exception EConnection ) {
			string sError1 = string.Empty;
			RequestSender cx = new RequestSender();
			cRequest crAnswear = cx.Send_( cr, IpAddress_, iAppPort );
			EConnection = cx.LastError;
			if( crAnswear != null ) {
				sError1 = crAnswear.AllDataToString();
			}
			Translator.csOtherStuff.WriteDebug( "\r\n--------------------\r\n"
				+ DateTime.Now.ToString() + " Debug\r\n"
				+ Environment.NewLine + sError1
			);
			return crAnswear;
		}//Post_Recev  
		#endregion
	} // Clase	
}
