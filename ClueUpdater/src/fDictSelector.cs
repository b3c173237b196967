using System;
using System.Windows.Forms;
using ClueLicenceClasses;

namespace ClueUpdater
{
    /// <summary>
    /// Lets a demo user tick the dictionaries to download out of TheList.
    /// </summary>
    public partial class fDictSelector : Form
    {
        private cList[] _TheList = new cList[0];

        public fDictSelector()
        {
            InitializeComponent();
        }

        public cList[] TheList
        {
            get { return _TheList; }
            set
            {
                _TheList = value ?? new cList[0];
                clbDicts.Items.Clear();
                foreach (cList l in _TheList)
                    clbDicts.Items.Add(l.DictName);
            }
        }

        /// <summary>
        /// The ticked entries of TheList, in its order.
        /// </summary>
        public cList[] TheSelectedList
        {
            get
            {
                cList[] r = new cList[clbDicts.CheckedIndices.Count];
                for (int i = 0; i < r.Length; i++)
                    r[i] = _TheList[clbDicts.CheckedIndices[i]];
                return r;
            }
        }
    }
}
