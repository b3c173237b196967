using System;

namespace Translator
{
    /// <summary>
    /// A new Guid written with digits only.
    /// </summary>
    public class cNumericGuid
    {
        public string StringNumericGuid { get; private set; }

        public cNumericGuid()
        {
            byte[] b = Guid.NewGuid().ToByteArray();
            StringNumericGuid = BitConverter.ToUInt64(b, 0).ToString() + BitConverter.ToUInt64(b, 8).ToString("D20");
        }
    }
}
