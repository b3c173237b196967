/*
 * Builds and caches the list of dictionaries shown to the user. Names come from the data folder,
 * are filtered by an optional purchased list, are described in the UI culture and drop any that
 * are deactivated. The deactivation check merges a server-supplied list into the global program
 * options once, guarded by a flag, writes the options back, and re-runs itself when it built the
 * list from scratch. The server list itself is fetched at most once per instance.
 */
using System;
using GB = Clue.GB;
using System.IO;

namespace Clue
{
    public class cVocabolary
    {
        /// <summary>
        /// Dictionary codes are the first four characters of the name once any "MABS-" is removed.
        /// </summary>
        private const int DictionaryCodeLength = 4;
        /// <summary>
        /// Cached result of GetVocabolaries; it is rebuilt only when null or when Recreate is asked
        /// for.
        /// </summary>
        private cListBoxItemArray[] _Vocabolaries;

        /// <summary>
        /// This copy of the global options is taken when the instance is created, and
        /// DisabledDictionary refreshes it before merging.
        /// </summary>
        private GB.ProgramOptions po = GB.TheProgramOption;
        public bool DeactivatedDicts_requested=false;
        public string[] DeactivatedDicts__;
        public string ExecutablePath = string.Empty;

        /// <summary>
        /// Fetches the server's deactivated list at most once, and only when the start type is
        /// known and is not CD; otherwise it returns the stored field, null until a fetch has
        /// happened.
        /// </summary>
        public string[] DeactivatedDicts_
        {
            get 
            {
                if ((!this.DeactivatedDicts_requested) &&
                    (GB.TheProgramOption.AppTypeOfStart != GB.eTypeOfStart.Undefined) &&
                    // In caso di importazione cd disabilita il Phone Home
                    ((GB.TheProgramOption.AppTypeOfStart != GB.eTypeOfStart.CD)))
                 
                {
                    
                    // The flag is set before the updater is built, so a failing fetch is not
                    // retried on later reads.
                    this.DeactivatedDicts_requested = true;

                   
                    ClueUpdater.cUpdater a = new ClueUpdater.cUpdater(ClueUpdater.cLicensingInformation.eMode.Unknown);
                    this.DeactivatedDicts__ = a.DeactivatedDicts;
                }

                return DeactivatedDicts__; 
            }
        }

        /// <summary>
        /// Drops folder and extension, removes "MABS-" and keeps four characters, e.g.
        /// "C:\d\MABS-ENIT01.dv" gives "ENIT". Input shorter than four characters gives an empty
        /// string.
        /// </summary>
        string CodeFromVocabolaryName(string d)
        {
            string res = string.Empty;
            if (d != null)
            {
                if (d.Length >= DictionaryCodeLength)
                {
                    res = System.IO.Path.GetFileNameWithoutExtension(d);
                    res = res.Replace("MABS-", string.Empty);

                    if (res.Length >= DictionaryCodeLength)
                    {
                        res = res.Substring(0, DictionaryCodeLength);
                    }


                }
            }

            return res;
        }

        /// <summary>
        /// Same as above but without stripping folder or extension, e.g. "MABS-ENIT01" gives
        /// "ENIT".
        /// </summary>
        string CodeFromVocabolaryNameWithoutMABS(string d)
        {
            string res = string.Empty;
            if (d != null)
            {
                if (d.Length >= DictionaryCodeLength)
                {
                    res = d.Replace("MABS-", string.Empty);

                    if (res.Length >= DictionaryCodeLength)
                    {
                        res = res.Substring(0, DictionaryCodeLength);
                    }


                }
            }

            return res;
        }




        public cVocabolary(string ExecutablePath_)
        {
            ExecutablePath = ExecutablePath_;

        }
        public cListBoxItemArray[] GetVocabolaries(bool force, string[] Buyed)
        {
            return GetVocabolaries(force, false, Buyed);
        }

        /// <summary>
        /// force goes to the name lookup, and Recreate rebuilds even when a cached list exists.
        /// When no names are found, the previous cache, possibly null, is returned unchanged.
        /// </summary>
        public cListBoxItemArray[] GetVocabolaries(bool force, bool Recreate, string[] Buyed)
        {
            bool createNew = false;

            if (_Vocabolaries == null)
            { createNew = true; }

            if (Recreate)
            {
                createNew = true;
            }

            if (createNew)
            {

                string _DictFilePath = GB.TheProgramOption.DictFileFolder;
                string _AppTempFolder = GB.ApplicationDataFolder();
                string[] _DictionaryNames = GB.GiveMeDictionaryIntersectedByDatAndIndex(_DictFilePath, _AppTempFolder, force);


                Translator.csOtherStuff.WriteDebug("GetVocabolaries: _DictFilePath " + _DictFilePath);
                Translator.csOtherStuff.WriteDebug("GetVocabolaries: AppTemp " + _AppTempFolder);
                Translator.csOtherStuff.WriteDebug("GetVocabolaries: Disable? " + Environment.NewLine);

                Translator.csOtherStuff.WriteDebug(_DictionaryNames);


                // Cerca i files Idx nella cartella di Appdata




                if (_DictionaryNames != null && _DictionaryNames.Length > 0)
                {

                    bool hasbuyed = false;
                    int j = -1;
                    int k = 0;
                    string dv;

                    string leadingname = string.Empty;

                    // The parent culture is the neutral one, e.g. "it" for "it-IT", and it is used
                    // for the localized descriptions.
                    string culturename = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name;


                    cVocabolaryWigther cvw = new cVocabolaryWigther();

                    ClueDictionary CD = new ClueDictionary();
                    // Sized for every name; only the first j+1 slots are filled and then copied
                    // out below.
                    cListBoxItemArray[] res1 = new cListBoxItemArray[_DictionaryNames.Length];

                    // Buyed is sorted so the purchase check below can walk it forward once.
                    if (Buyed != null && Buyed.Length > 0) 
                    { hasbuyed = true;

                        // Ordina il vettore
                        Array.Sort(Buyed); 
                    
                    }

                    for (int i = 0; i < _DictionaryNames.Length; i++)
                    {

                        dv = _DictionaryNames[i];

                        if (dv != null)
                            if (dv != string.Empty)
                            {

                                bool ifexist=true;
                                leadingname = Path.GetFileNameWithoutExtension(dv);

                                if (hasbuyed)
                                {
                                    ifexist=false;
                                    // The search resumes after the previous match, so matches must
                                    // appear in Buyed's sorted order. With Buyed {A,C} and names C
                                    // then A, C matches at index 1 and A is then not found.
                                    for (int z = k; z < Buyed.Length; z++)
                                    {
                                        if (Buyed[z] == leadingname)
                                        { k = z + 1 ; ifexist = true; break; }
                                    }
                                }
                             
                                if (ifexist)
                                {

                                        // The four-character code keys the weight lookup for this
                                        // dictionary.
                                        string title = CodeFromVocabolaryNameWithoutMABS(leadingname);



                                    // dv keeps the file name before the next call overwrites
                                    // leadingname with its localized description.
                                    dv = leadingname;
                                    CD.DictNameToDescription(culturename, leadingname, ref leadingname);

                                    if (!DisabledDictionary(dv))
                                    {
                                        


                                        // Each item keeps i, its position in _DictionaryNames,
                                        // along with the description, the file name and the
                                        // weight.
                                        res1[++j]=(new cListBoxItemArray ( i, leadingname , dv, cvw.GetWForD(title))) ;

                                    }
                                }

                            }
                    }

                    // When nothing passed the filters, j is -1 and the cache becomes an empty
                    // array.
                    _Vocabolaries = new cListBoxItemArray[j+1];
                    Array.Copy(res1,_Vocabolaries,j+1);



                }


            }

            return _Vocabolaries;
        }

        /// <summary>
        /// Checks the local deactivation list first, where only an entry marked inactive disables
        /// the name. If that finds nothing and the server list has not been merged yet, it merges
        /// that list into the global options and may check again.
        /// </summary>
        bool DisabledDictionary(string DictionaryName)
        {
            bool res=false;

            if (po.DeactivatedDictionary != null)
                if (po.DeactivatedDictionary.Length > 0)
                {
                    GB.DictionaryDisabled d = Array.Find(po.DeactivatedDictionary, delegate(GB.DictionaryDisabled toFind) { return toFind.Name.Equals(DictionaryName); });

                    if (d.Name!=null)
                    if (!d.Active) { res = true; }
                }


            
             bool recall=false;
            // DictionaryActivationTransferred makes the merge happen once; it is set on po before
            // merging, so the recursive call below skips this block.
            if ((!res) && (!po.DictionaryActivationTransferred) && DeactivatedDicts_!=null)
                    if (DeactivatedDicts_.Length > 0)
                    {
                        po = GB.TheProgramOption;
                        po.DictionaryActivationTransferred = true;


                        bool SomeAlreadyloaded = false;
                        int SameIndx = -1;
                        GB.DictionaryDisabled[] ToToAdd = new GB.DictionaryDisabled[DeactivatedDicts_.Length];

                        if ((po.DeactivatedDictionary != null) &&
                            (po.DeactivatedDictionary.Length > 0))
                        {
                            SomeAlreadyloaded = true;

                            for (int i = 0; i < DeactivatedDicts_.Length; i++)
                            {

                                bool founded=false;
                                for (int j = 0; j < po.DeactivatedDictionary.Length; j++)
                                {
                                    // Matching is case-insensitive; an existing entry that matches
                                    // is forced inactive and tagged ByWS.
                                    if (DeactivatedDicts_[i].Equals(po.DeactivatedDictionary[j].Name,StringComparison.OrdinalIgnoreCase))
                                    {
                                        po.DeactivatedDictionary[j].Active=false;
                                        po.DeactivatedDictionary[j].TypeOfDisabledDict= GB.eTypeOfDisabledDict.ByWS;
                                        founded = true;
                                        break;
                                    }
                                }

                                // Names missing from the local list are collected in ToToAdd;
                                // SameIndx ends as their count minus one.
                                if (!founded) 
                                {ToToAdd[++SameIndx] = new GB.DictionaryDisabled(DeactivatedDicts_[i], false, GB.eTypeOfDisabledDict.ByWS); }

                            }
                        }

                        // With no local list, the server list becomes the whole list, and recall
                        // re-runs the check because the first pass saw nothing. After a merge into
                        // an existing list there is no recall, so this call returns the earlier
                        // result.
                        if (!SomeAlreadyloaded)
                        {
                            recall = true;
                            po.DeactivatedDictionary = new GB.DictionaryDisabled[DeactivatedDicts_.Length];

                            for (int i = 0; i < DeactivatedDicts_.Length; i++)
                            {
                                po.DeactivatedDictionary[i] = new GB.DictionaryDisabled(DeactivatedDicts_[i], false, GB.eTypeOfDisabledDict.ByWS);
                            }

                        }


                        if (SameIndx > -1)
                        {

                            int h=-1;
                            int d=(po.DeactivatedDictionary.Length);
                            // For example 3 existing entries and SameIndx 1 give o = 5, and
                            // ToToAdd[0] and ToToAdd[1] fill slots 3 and 4.
                            int o=d + SameIndx+1;


                            Array.Resize<GB.DictionaryDisabled>(ref po.DeactivatedDictionary,o);

                            for (int i = d; i < o; i++)
                            {
                                po.DeactivatedDictionary[i] = ToToAdd[++h];

                            }

                        }


                        // The merged options are written back globally so later instances see
                        // them.
                        GB.TheProgramOption = po;                    
                    
                    }



            if (recall) res= DisabledDictionary(DictionaryName);     

            return res;
        
        }

    }
    
}
