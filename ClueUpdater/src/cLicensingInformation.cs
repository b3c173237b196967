/*
 * Holds the licensing state of an installation as a serializable object, stored whole in one
 * common file. LoadThis returns a new object read from that file instead of filling this one.
 * SaveThis writes whichever object it is given. Setting ActivationCode also records the code in
 * ActivationCodes. Of the delete methods, only DeleteThis touches the file.
 */
using System;
using System.IO;
using Translator;
using ClueUpdater.ClueWebReference;
using ClueUpdater.ClueLicenceWebReference;

namespace ClueUpdater
{
    /// <summary>
    /// What the licence web service said about this installation, kept in a file under the
    /// user's application data.
    /// </summary>
    [Serializable]
    public class cLicensingInformation
    {
        public enum eMode
        {
            Unknown,
            TakeFromMyOwnDictionaryPath,
            Server
        }

        public eMode Mode;
        public cOrder Order;
        public bool Idiummed = false;
        public bool IsFirstTime = true;
        public bool NeedToReloadFromWS = false;
        public bool DoNotShowDictDemo = false;
        public DateTime LastCheckForRenewal = DateTime.MinValue;
        public DateTime LastUpdateCheck = DateTime.MinValue;
        public CheckNewVersionResult VersionResult;
        public CheckNewVersionResultSingle[] ToUpdate;
        /// <summary>
        /// Every code this installation was given; null until a code is set, which tells the
        /// updater to load the stored information.
        /// </summary>
        public string[] ActivationCodes;

        private string _ActivationCode = string.Empty;
        public string ActivationCode
        {
            get { return _ActivationCode; }
            set
            {
                _ActivationCode = value;
                // An empty or null code becomes current but is not listed, and a listed code is
                // never added twice. For example, setting A, then B, then A leaves the list as {A,
                // B} with A current.
                if (!string.IsNullOrEmpty(value) && Array.IndexOf(ActivationCodes ?? new string[0], value) < 0)
                {
                    // Grows the array by one and copies the old codes first, so the new code ends
                    // up last. A null list counts as length zero.
                    string[] a = new string[(ActivationCodes ?? new string[0]).Length + 1];
                    if (ActivationCodes != null) ActivationCodes.CopyTo(a, 0);
                    a[a.Length - 1] = value;
                    ActivationCodes = a;
                }
            }
        }

        public cLicensingInformation(eMode Mode_, string ActivationCode_)
        {
            Mode = Mode_;
            // Goes through the property setter, so a non-empty code is also added to
            // ActivationCodes.
            ActivationCode = ActivationCode_;
        }

        public string ApplicationLicensingInformationFile()
        {
            // Every instance uses this same common path, so they all share one stored file.
            return csSpecialF.LicensingInformation_db_File_Common;
        }

        /// <summary>
        /// The stored information, or null when none is stored or it cannot be read.
        /// </summary>
        public cLicensingInformation LoadThis()
        {
            cLicensingInformation li = null;
            try
            {
                // A missing file gives null without a read. A failed read, or a cast of the wrong
                // type, also ends in null.
                if (File.Exists(ApplicationLicensingInformationFile()))
                    li = (cLicensingInformation)cIO.FileStream_DeSerialize_And_Close(ApplicationLicensingInformationFile());
            }
            catch
            {
                li = null;
            }
            return li;
        }

        public void SaveThis(cLicensingInformation li)
        {
            try
            {
                // Creates the folder first. A failure here or in writing is only logged, so the
                // caller never learns that the save failed.
                cIO.CreateFolderIfNotExists(Path.GetDirectoryName(ApplicationLicensingInformationFile()), true, true);
                cIO.FileStream_Serialize_And_Close(ApplicationLicensingInformationFile(), li);
            }
            catch (Exception ex)
            {
                cUseful.Writeline_("SaveThis : " + ex.Message);
            }
        }

        /// <summary>
        /// Forgets the order (and, when asked, the activation codes) and deletes the stored file.
        /// </summary>
        public void DeleteThis(bool AlsoActivationCodes)
        {
            // Mode, the dates and the other flags keep their values.
            Order = null;
            Idiummed = false;
            VersionResult = null;
            ToUpdate = null;
            if (AlsoActivationCodes)
            {
                _ActivationCode = string.Empty;
                ActivationCodes = null;
            }
            try
            {
                // Errors in deleting are swallowed, so the in-memory reset stands even if the file
                // remains.
                if (File.Exists(ApplicationLicensingInformationFile())) File.Delete(ApplicationLicensingInformationFile());
            }
            catch { }
        }

        public void DeleteThisActivationCode(string ActivationCode_)
        {
            if (ActivationCode == ActivationCode_) _ActivationCode = string.Empty;
            // Builds a new array without the code, using case-sensitive equality: {A, B} becomes
            // {B}. Nothing is written to the file here.
            if (ActivationCodes != null) ActivationCodes = Array.FindAll(ActivationCodes, s => s != ActivationCode_);
        }
    }
}
