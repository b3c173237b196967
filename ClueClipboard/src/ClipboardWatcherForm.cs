using System;
using System.Windows.Forms;

/// <summary>
/// Class to process WM_DRAWCLIPBOARD message.
/// </summary>
public partial class ClipboardWatcherForm : System.Windows.Forms.Form
{
    #region ----------- Class Data ------------

    #region --- Private Data ---
    IntPtr _NextViewer;  // The next clipboard viewer in the chain

    // Delegate that gets invoked when 
    // we process the WM_DRAWCLIPBOARD message:
    private ClipboardMessageHandler RedrawContentDueClipboardChange;
    #endregion

    #region --- Delegates ---

    //–– A delegate type for hooking up change notifications.
    public delegate void ClipboardMessageHandler(Message m);

    #endregion
    #endregion

    #region ------------ Module DLL Functions ----------

    #region --- C++ Functions to manage clipboard content as viewer ---
    [
        System.Runtime.InteropServices.DllImport("User32", CharSet =
             System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, SetLastError = true)
    ]
    public static extern IntPtr SetClipboardViewer(System.IntPtr hwnd);
    // With this call we become part of the clipboard chain.

    [
        System.Runtime.InteropServices.DllImport("User32", CharSet =
             System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, SetLastError = true)
    ]
    public static extern bool ChangeClipboardChain(
            System.IntPtr hWndRemove,  // handle to window to remove
            System.IntPtr hWndNewNext  // handle to next window
    );
    // This call removes the indicated viewer from the clipboard chain.

    [
        System.Runtime.InteropServices.DllImport("user32.dll", CharSet
                = System.Runtime.InteropServices.CharSet.Auto)
    ]
    private static extern IntPtr SendMessage(  //SendMessage
        IntPtr hWnd,  // handle to destination window 
        int Msg,  // message 
        IntPtr wParam,  // first message parameter 
        IntPtr lParam   // second message parameter 
    );
    #endregion

    #endregion

    public ClipboardWatcherForm()
    {
        _NextViewer = SetClipboardViewer(this.Handle);
    }

    public void SetClipboardHandler(ClipboardMessageHandler handler)
    {
        RedrawContentDueClipboardChange = handler;
    }

    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case 0x0308: // WM_DRAWCLIPBOARD
                // The window procedure receives this message 
                // whenever content is placed on the clipboard.
                ClipboardMessageHandler handler = RedrawContentDueClipboardChange;
                if (handler != null)
                {
                    handler(m);
                }
                // Pass the message on to the next viewer in the chain.
                SendMessage(_NextViewer, m.Msg, m.WParam, m.LParam);
                break;
            case 0x030D: // WM_CHANGECBCHAIN
                if (m.WParam == _NextViewer)
                {
                    _NextViewer = m.LParam;
                }
                else
                {
                    SendMessage(_NextViewer, m.Msg, m.WParam, m.LParam);
                }
                break;
        }
        base.WndProc(ref m);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            ChangeClipboardChain(this.Handle, _NextViewer);
        }
        base.Dispose(disposing);
    }
}
