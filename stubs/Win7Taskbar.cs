// Stand-in for the Windows 7 taskbar COM API (ITaskbarList3 progress), which is absent here:
// every call does nothing.
using System;

namespace Translator
{
    public enum TBPF
    {
        NOPROGRESS = 0,
        INDETERMINATE = 0x1,
        NORMAL = 0x2
    }

    public class Win7Taskbar
    {
        public void SetProgressState(IntPtr hwnd, TBPF State)
        {
        }
        public void SetProgressValue(IntPtr hwnd, uint Completed, uint Total)
        {
        }
    }
}
