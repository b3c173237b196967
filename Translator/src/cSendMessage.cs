using System.Windows.Forms;

namespace Translator
{
    public static class cSendMessage
    {
        /// <summary>
        /// Closes the open form that has this window handle, on the form's own thread.
        /// </summary>
        public static void CloseWindow(int Handle)
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f.IsHandleCreated && f.Handle.ToInt32() == Handle)
                {
                    if (f.InvokeRequired)
                        f.BeginInvoke(new MethodInvoker(f.Close));
                    else
                        f.Close();
                    return;
                }
            }
        }
    }
}
