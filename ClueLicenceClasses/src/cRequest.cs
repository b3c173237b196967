/*
 * A serializable licence message holding the request kind, customer and validity data, the
 * client's identity and three dictionary lists. AllDataToString turns every field into one "Name:
 * value" line for display or logging, and it copes with null arrays and null entries.
 */
using System;
using System.Text;

namespace ClueLicenceClasses
{
	/// <summary>
	/// A message between a client and the licence service; the same object goes there and back.
	/// </summary>
	[Serializable]
	public class cRequest
	{
		public enum eTypeOfRequest
		{
			ths,
			PromptToChooseCustomerID,
			YouAreTheServer,
			RedirectTo,
			AdminPing,
			AdminCreateLicencedCopy,
			GetLicenceRequestOfDictionaries,
			ChooseDictionariesForClient,
			SetTakenDictFloating,
			DictionaryRequest,
			Validate,
			Release
		}

		public string Guid_ = string.Empty;
		public eTypeOfRequest TypeOfRequest;
		public string CustomerName = string.Empty;
		public string ServerDictionaryPath = string.Empty;
		public DateTime UntilValidDateSoftware;
		public DateTime PcRowInserted;
		public bool ImDemoVersion;
		public bool MaxPcConnected;
		public cAlive Alive;
		public cActivated[] Activated;
		public cList[] AvaibleDictionariesList;
		public cList[] DictionariesChoosed;
		public cList[] FloatingDictToTake;

		/// <summary>
		/// Leaves every field at its default: strings are empty, dates are DateTime.MinValue, flags
		/// are false, and Alive and the arrays are null.
		/// </summary>
		public cRequest()
		{
		}
		public cRequest(string Guid__, eTypeOfRequest TypeOfRequest_)
		{
			Guid_ = Guid__;
			TypeOfRequest = TypeOfRequest_;
		}

		/// <summary>
		/// A null array gives "null". Otherwise each name is followed by a semicolon, with "null"
		/// for a missing entry. Dictionaries "A" and "B" give "A;B;", and an empty array gives an
		/// empty string.
		/// </summary>
		private static string ListToString(cList[] l)
		{
			if (l == null) return "null";
			StringBuilder sb = new StringBuilder();
			foreach (cList c in l)
			{ sb.Append(c == null ? "null" : c.DictName).Append(';'); }
			return sb.ToString();
		}
		/// <summary>
		/// The scalar fields are always written. The Alive and Activated lines appear only when
		/// those fields are set, while each cList array always gets a line. Dates use the current
		/// culture's default format, so an unset one prints as DateTime.MinValue.
		/// </summary>
		public string AllDataToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Guid_: " + Guid_);
			sb.AppendLine("TypeOfRequest: " + TypeOfRequest);
			sb.AppendLine("CustomerName: " + CustomerName);
			sb.AppendLine("ServerDictionaryPath: " + ServerDictionaryPath);
			sb.AppendLine("UntilValidDateSoftware: " + UntilValidDateSoftware);
			sb.AppendLine("PcRowInserted: " + PcRowInserted);
			sb.AppendLine("ImDemoVersion: " + ImDemoVersion);
			sb.AppendLine("MaxPcConnected: " + MaxPcConnected);
			if (Alive != null)
			{ sb.AppendLine("Alive: " + Alive.IP + " " + Alive.MachineGuid + " " + Alive.Result + " " + Alive.Message); }
			if (Activated != null)
			{
				sb.Append("Activated: ");
				foreach (cActivated a in Activated)
				{ sb.Append(a == null ? "null" : a.Name).Append(';'); }
				sb.AppendLine();
			}
			sb.AppendLine("AvaibleDictionariesList: " + ListToString(AvaibleDictionariesList));
			sb.AppendLine("DictionariesChoosed: " + ListToString(DictionariesChoosed));
			sb.AppendLine("FloatingDictToTake: " + ListToString(FloatingDictToTake));
			return sb.ToString();
		}
	}
}
