/*
 * Shows short messages as a system-tray balloon through one shared static NotifyIcon. Say creates
 * the icon on first use through CreateNotifyIcon, shows the balloon for SecondToShow seconds, then
 * starts a Windows Forms timer whose tick hides the icon a little later. ForceHideNotify hides it
 * at once. ShowTheMessage gates both creating the icon and showing messages.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace GlobalInterfaceLinker
{
    public static class csGlobalInterfaceLinker
    {
        public const string ClueWebSiteExpiredURL = "http://expired.vendor.example";
        public const string ClueWebSiteURL = "http://www.vendor.example";
        public const string ClueHelpSiteURL = "http://www.vendor.example/filestore/help/LANGUAGETOCHANGE/Index.htm";

        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static NotifyIcon NotifyIcon_ = null;
        public static int SecondToShow = 7;

        public static bool ShowTheMessage = true;

        public static bool IsDemoVersion_Setted = false;
        static System.Windows.Forms.Timer hideTimer = new System.Windows.Forms.Timer();
        static bool _IsDemoVersion = false;

        public static bool IsDemoVersion
        {
            get
            {
                return _IsDemoVersion;
            }
            set
            {
                // Records that a value was assigned at all, so a caller can tell an explicit false
                // from the default.
                IsDemoVersion_Setted = true;
                _IsDemoVersion = value;
            }
        }
        
        public static void ForceHideNotify()
        {
            try
            {
                // Any exception is swallowed, including when no icon has been created yet, so this
                // call never throws.
                NotifyIcon_.Visible = false;
            }
            catch (System.Exception)
            {
            }
        }       

        public static bool CreateNotifyIcon()
        {
            bool result = true;
            // When messages are off, this returns true without creating an icon.
            if (ShowTheMessage)
            {
                try
                {
                    if (NotifyIcon_ == null)
                    {
                        NotifyIcon_ = new NotifyIcon();
                        // Major version 5 is the Windows 2000/XP family, which gets its own icon
                        // resource.
                        if (System.Environment.OSVersion.Version.Major == 5)
                        {
                            NotifyIcon_.Icon = global::GlobalInterfaceLinker.Properties.Resources.ClueLogoSmallXP;
                        }
                        else
                        {
                            NotifyIcon_.Icon = global::GlobalInterfaceLinker.Properties.Resources.ClueLogoSmall;
                        }
                        NotifyIcon_.Visible = true;
                    }
                }
                catch
                {
                    // Any failure makes Say skip the message instead of throwing.
                    result = false;
                }
            }
            return result;
        }

        public static void Say(string StringToSay, bool AutomaticUpdateEnabled)
        {
            if (ShowTheMessage)
            {
                if (AutomaticUpdateEnabled)
                {
                    if (CreateNotifyIcon())
                    {
                        // Tray text over 63 characters throws ArgumentException, so the tray
                        // text is cut there; the balloon shows the whole message.
                        NotifyIcon_.Text = StringToSay.Length > 63 ? StringToSay.Substring(0, 63) : StringToSay;
                        NotifyIcon_.Visible = true;
                        NotifyIcon_.ShowBalloonTip(SecondToShow * 1000, "Clue Software Ltd.", StringToSay, ToolTipIcon.Info);
                        // Removing before adding keeps exactly one subscription, so repeated calls
                        // to Say don't run OnTimerTick several times per tick.
                        hideTimer.Tick -= new System.EventHandler(OnTimerTick);
                        hideTimer.Tick += new System.EventHandler(OnTimerTick);
                        // The hide comes two seconds after the balloon's time: with SecondToShow
                        // at 7, the balloon gets 7000 ms and the timer 9000 ms.
                        hideTimer.Interval = (SecondToShow + 2) * 1000;
                        hideTimer.Enabled = true;
                    }
                }
            }
        }

        static void OnTimerTick(object o, System.EventArgs e)
        {
            // Stopping the timer makes each Say cause only one hide.
            hideTimer.Enabled = false;
            NotifyIcon_.Visible = false;
        }
    }
}
