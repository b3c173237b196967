/*
 * Opens a dictionary file and reports the outcome as a result struct instead of throwing. The
 * folder and file name are joined into a path, and a bare desktop file name is moved next to the
 * executable. The dictionary is pointed at its folder and then given the file name alone. The
 * version text is built only on success. A separate helper finds a dictionary name in an
 * application-data folder.
 */
using System;
using System.Collections.Generic;

using GB=Clue.GB;


using System.IO;

namespace Clue
{
    public class cSearchDictionary
    {
     
        /// <summary>
        /// Holds the dictionary from the latest LoadDict call; each call replaces it.
        /// </summary>
        private ClueDictionary _dictionary;
        private string _ForceDictionaryFileName;

        public cSearchDictionary()
        {
           
        }

        public enum eErrorType
        { Generic, DictionaryNotFound }

        /// <summary>
        /// Returned by LoadDict; AllRight tells whether Dictionary and Version are filled,
        /// otherwise Error and ErrorType are.
        /// </summary>
        public struct sLoadDictionaryResult
        {
            public string[] WordList;
            public string Error;
            public string Version;
            public ClueDictionary Dictionary;
            public bool AllRight;
            public bool Licenced;
            public eErrorType ErrorType;
        }

        /// <summary>
        /// Same as the full overload with DesktopApplication false, so a bare file name is not
        /// redirected to the executable's folder.
        /// </summary>
        public sLoadDictionaryResult LoadDict(int k, string DictFileName, string DictionaryPathWitohutFileName, string Licence)
        {
            return LoadDict(k, DictFileName, DictionaryPathWitohutFileName, Licence,false);
        }


        public sLoadDictionaryResult LoadDict(int k, string DictFileName, string DictionaryPathWitohutFileName, string Licence,bool DesktopApplication)
        {
            string path = string.Empty;
            sLoadDictionaryResult r = new sLoadDictionaryResult();
            
            r.AllRight = false;
            // Licenced is set true and never changed here.
            r.Licenced = true;


            // A folder that already ends in a backslash is joined directly. Otherwise a backslash
            // is inserted, e.g. "C:\Dic" + "x.dv" gives "C:\Dic\x.dv". An empty folder gives
            // the bare file name.
            if (DictionaryPathWitohutFileName!=string.Empty) 
                if (DictionaryPathWitohutFileName[DictionaryPathWitohutFileName.Length - 1] == '\\')
                { path = DictionaryPathWitohutFileName + DictFileName; }
           
            if (path == string.Empty)
            {
                path = DictionaryPathWitohutFileName == string.Empty ? DictFileName : DictionaryPathWitohutFileName + "\\" + DictFileName;
            }

      		GB.WriteDebug("DictionaryPathWitohutFileName " + path);

            _dictionary = new ClueDictionary();
          // For a bare file name such as "x.dv" the directory is empty, which is the case the
          // desktop branch below replaces.
          _dictionary.DataFolder=Path.GetDirectoryName(path);
                       
            if (DesktopApplication && _dictionary.DataFolder !=null && _dictionary.DataFolder.Equals(string.Empty)){
            // The desktop case rebuilds the path as the executable's folder plus the file name,
            // and it records that path in _ForceDictionaryFileName.
            path = Path.GetDirectoryName(Translator.csSpecialF.System_Windows_Forms_Application_ExecutablePath)  + "\\"+   DictFileName;
            _ForceDictionaryFileName = path;
            _dictionary.DataFolder=Path.GetDirectoryName(path);
            }

      		GB.WriteDebug("Dictionary path to Set " + Path.GetDirectoryName(path));

            string ErrorData=string.Empty;
            // Only the file name is passed; the folder comes from DataFolder set above, so the two
            // must be set in this order.
            if (!_dictionary.SetDictionary(Path.GetFileName(path), ref ErrorData))
            {
                r.Error = "Error accessing dictionary (" + _dictionary.ErrorText + ") File=" + path + ".";	// Error in dictionary setup.
                r.ErrorType = eErrorType.DictionaryNotFound;

                GB.WriteDebug("DictionaryPath " + System.IO.Path.GetFileName(path) +  " doesn't exists.");


            }
            else
            {
                r.Dictionary=_dictionary;
                // For example a version of 3 on a UTF-8 dictionary ends as "Ver. 3 - Utf-8".
                r.Version = "Ver. " + _dictionary.DictVersion.ToString();
                r.AllRight = true;
                if (_dictionary.isUTF8())
                {r.Version = r.Version +" - Utf-8";}

                GB.WriteDebug("DictionaryPath " + System.IO.Path.GetFileName(path) +  " Loaded.");


            }

            GB.WriteDebug("ERROR DATA" + Environment.NewLine + ErrorData);
            		

            GB.WriteDebug("END LOAD DICTIONARY");

            return r;
        
        }
    
       
        /// <summary>
        /// Looks first for AppData\CLName.dv; otherwise takes the first CLName-*.idx in the
        /// folder's top level. Returns the name without extension, e.g. "EN-01.idx" gives "EN-01",
        /// or an empty string when neither exists.
        /// </summary>
        public string GetDictCLNameLike(string AppData,string CLName)
        {

            string res = string.Empty;
        
            // 1 Controllo di trovare il file stesso come CL
            string DictFileName = System.IO.Path.Combine(AppData,CLName + ".dv");

            if (System.IO.File.Exists(DictFileName))
            {
                res = DictFileName;
            }
            else
            {
                // When several files match, the first in the order Directory.GetFiles returns them
                // is used.
                string[] DictFileList = System.IO.Directory.GetFiles(AppData, CLName + "-*.idx", System.IO.SearchOption.TopDirectoryOnly);

                if (DictFileList!=null)
                if (DictFileList.Length > 0)
                { res = DictFileList[0]; }
            }

            return System.IO.Path.GetFileNameWithoutExtension(res);
        }

        
        

        
    
    }
}
