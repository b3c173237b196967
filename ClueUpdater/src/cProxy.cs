using System;

namespace ClueUpdater
{
    /// <summary>
    /// Proxy settings, saved by cProxyGetter. Either an address of its own, or only the strategy
    /// that worked: the default proxy (UseDefault) or Internet Explorer's (UseIE).
    /// </summary>
    [Serializable]
    public class cProxy
    {
        public string Address = string.Empty;
        public string Domain = string.Empty;
        public string User = string.Empty;
        public string Psw = string.Empty;
        public bool Remember = false;
        public bool IsSetted = false;
        public bool UseDefault = false;
        public bool UseIE = false;
        public bool ForceContinue = false;

        public cProxy()
        {
        }
        public cProxy(bool UseDefault_)
            : this(UseDefault_, false)
        {
        }
        public cProxy(bool UseDefault_, bool UseIE_)
        {
            UseDefault = UseDefault_;
            UseIE = UseIE_;
        }

        public bool IsGood()
        {
            return !string.IsNullOrEmpty(Address);
        }

        public bool AreEquals(cProxy p)
        {
            return p != null && Address == p.Address && Domain == p.Domain && User == p.User && Psw == p.Psw
                && Remember == p.Remember && UseDefault == p.UseDefault && UseIE == p.UseIE;
        }
    }
}
