/*
 * Forwards exceptions to the updater's error reporter, creating a new reporter on each call,
 * either to show and send them or only to send them.
 */
using System;
using System.Windows.Forms;
using ClueUpdater;
using Translator;
using ClueLicenceClasses;
using ClueLicenceServerConnector;
namespace ClueTypeSelector
{
	public class cErrorReporter
	{
		public cErrorReporter()
		{
		}
		public void ShowErrorAndSendToWS(Exception ex)
		{

			new ClueUpdater.cErrorReporter().ShowErrorAndSendToWS(ex);
		}
		public void SendToWS(Exception ex)
		{
			new ClueUpdater.cErrorReporter().SendToWS(ex);
		}
	}
}
