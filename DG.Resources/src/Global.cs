/*
 * Keeps the culture used for resources and, when it changes, pushes it onto the current thread
 * and, by reflection, onto private static default-culture fields of CultureInfo. The static
 * constructor captures the system culture and forces one reset, so thread and defaults line up
 * from first use. Localizing a form is bracketed: LocalizeInit suspends layout on the form and
 * every nested control, and LocalizeCommit applies per-culture XML mnemonic overrides and then
 * resumes layout. Both steps walk the control tree into the same kind of name-keyed dictionary,
 * and the override file path depends on the current resource culture name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;

namespace DG.Resources
{
    public class Global
    {
        #region Private Fields

        //Array of available languages.  It is stored here for global reference.
        private static string[] _arAvailableLanguages = new string[] { "en-US", "en-GB", "es-LA", "fr-CA" };

        /// <summary>
        /// Filled lazily by the enUSCulture property on first read.
        /// </summary>
        private static CultureInfo _enUSCulture = null;

        #endregion Private Fields

        #region Public Fields

        //Systems Current Culture.  Stored during initialization.
        public static CultureInfo SystemCulture;

        /// <summary>
        /// Set from CultureInfo.CurrentCulture by the static constructor before any other member
        /// runs, so the Name reads below start from a non-null value.
        /// </summary>
        private static CultureInfo CurrentResourceCulture;

        #endregion Public Fields

        #region Static Constructor

        /// <summary>
        /// The reset is forced because CurrentResourceCulture already equals SystemCulture, so an
        /// unforced call would compare equal and skip updating the thread.
        /// </summary>
        static Global()
        {
            SystemCulture = CultureInfo.CurrentCulture;
            CurrentResourceCulture = SystemCulture;
            InternalResetCurrentResourceCulture(SystemCulture, true, true);
        }

        #endregion Static Constructor

        #region Private Methods

        //this is called to process the form settings. a serialized file  which allows the users to change
        //hotkeys at runtime.
        private static void ProcessFormOverrides(Control frm)
        {
            // Any exception here ends the whole override pass, so entries after a failing one are
            // not applied. Failures include an unreadable file, malformed XML, or a control name
            // missing from the dictionary.
            try
            {
                //as soon as we change culture we need to check for the override config and 
                Serialization.Form sForm = null;                               
                System.IO.Stream oStream = null;
                // Example: root "C:\App", culture "en-US" and form "MainForm" give
                // "C:\App\config\enUS\MainForm.xml". The Path here is this library's class, which
                // normalizes slashes and makes the result absolute.
                string sFilePath = Path.Combine(Path.Combine(Path.ConfigRootPath, "config"), CurrentResourceCultureName.Replace("-", "") + "\\" + frm.Name + ".xml");

                if (System.IO.File.Exists(sFilePath))
                {
                    // Opened read-only, and the using block disposes the stream even if
                    // deserialization throws.
                    using (oStream = System.IO.File.Open(sFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        if (oStream != null)
                        {
                            XmlSerializer oSerializer = new XmlSerializer(typeof(Serialization.Form));
                            sForm = (Serialization.Form)oSerializer.Deserialize(oStream);
                        }
                    }
                }

                if (sForm != null)
                {
                    //perforamnce build list
                    Dictionary<string, Control> list = new Dictionary<string, Control>();
                    // The dictionary holds the form itself plus all descendants, keyed by Name.
                    // When names repeat, only the first control met in the walk is stored.
                    GetNestedControlsOnContainer(frm, list);

                    foreach (Serialization.Control c in sForm.Controls)
                    {
                        // The default of -1 from Serialization.Control marks an entry with no
                        // mnemonic override.
                        if (c.MnemonicPosition >= 0)
                        {
                            ChangeMnemonic(list[c.name], c.MnemonicPosition);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //silently eat
            }
        }

        /// <summary>
        /// The position is 1-based: the '&amp;' goes before the character at index iNewPosition-1
        /// of the stripped text. Example: stripped "File" with position 2 becomes "F&amp;ile", and
        /// position 5 is rejected because it exceeds length 4.
        /// </summary>
        private static void ChangeMnemonic(Control ctrl, int iNewPosition)
        {
            if (ctrl != null && iNewPosition > -1)
            {
                string sStripped = Strings.StripMnemonic(ctrl.Text);
                if (iNewPosition <= sStripped.Length)
                {
                    ctrl.Text = sStripped.Insert(iNewPosition - 1, "&");
                }
            }
        }

        /// <summary>
        /// The dictionary includes frm itself, so on suspend frm gets two SuspendLayout calls. On
        /// resume it gets ResumeLayout(false) inside the loop and ResumeLayout(true) at the end,
        /// which keeps the calls balanced. Implementors of IDGLayoutControl are re-enabled only on
        /// the resume pass.
        /// </summary>
        private static void DisableLayoutOnForm(Control frm, bool bSuspend)
        {
            if (bSuspend)
            {
                frm.SuspendLayout();
            }

            Dictionary<string, Control> list = new Dictionary<string, Control>();
            GetNestedControlsOnContainer(frm, list);
            foreach (var item in list)
            {
                if (bSuspend)
                {
                    item.Value.SuspendLayout();
                }
                else
                {
                    item.Value.ResumeLayout(false);

                    if (item.Value is IDGLayoutControl)
                    {
                        ((IDGLayoutControl)item.Value).EnableLayout(true);
                    }
                }
            }

            if (!bSuspend)
            {
                frm.ResumeLayout(true);

                //this is a horrible hack to workaround whatever it is that leaves the form in a two-pixel right margin 
                //in certain conditions.  The damned thing is that the screen doesn't refresh if I don't resize it.
                //BUT, if I change the width by one pixel left or right depending upon the previous random number
                //it almost always corrects the layout.
                int iPixels = (new Random().Next() % 2) == 0 ? 1 : -1;
                // The width change is permanent, so each commit leaves the form one pixel wider or
                // narrower than before.
                frm.SetBounds(frm.Left, frm.Top, frm.Width + iPixels, frm.Height);
            }
        }

        #endregion Private Methods

        #region Public Methods

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool InternalResetCurrentResourceCulture(CultureInfo info)
        {
            // Public overloads never force a reset, so they return false and do nothing when the
            // culture name is unchanged.
            return InternalResetCurrentResourceCulture(info, true, false);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool InternalResetCurrentResourceCulture(CultureInfo info, bool bSetThreadsCulture)
        {
            return InternalResetCurrentResourceCulture(info, bSetThreadsCulture, false);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool InternalResetCurrentResourceCulture(CultureInfo info, bool bSetThreadsCulture, bool bForceReset)
        {
            try
            {
                // The name comparison ignores case. For example, current "en-US" against "EN-us"
                // counts as unchanged and returns false.
                if (bForceReset || string.Compare(CurrentResourceCulture.Name, info.Name, true) != 0)
                {
                    CurrentResourceCulture = info;
                    if (bSetThreadsCulture)
                    {
                        SetThreadsCulture(info);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // If the check or the thread update throws, the error is traced. The assignment
                // and thread update are then repeated without the comparison, and the method
                // reports a change.
                Trace.WriteLine(ex.ToString());
                CurrentResourceCulture = info;
                if (bSetThreadsCulture)
                {
                    SetThreadsCulture(info);
                }
                return true;
            }
        }

        public static void LocalizeInit(string sParent, object obj)
        {
            if (obj is System.Windows.Forms.Form)
            {
                // There is no Form overload, so this resolves to the Control overload and always
                // suspends layout.
                LocalizeInit(sParent, (Form)obj);
            }
            else { }//do nothing because we can't change user controls without the parent in winforms
        }

        public static void LocalizeInit(string sParent, System.Windows.Forms.Control frm)
        {
            LocalizeInit(sParent, frm, true);
        }

        /// <summary>
        /// Must be paired with LocalizeCommit using the same flag. Otherwise the suspend calls made
        /// here are never resumed.
        /// </summary>
        public static void LocalizeInit(string sParent, System.Windows.Forms.Control frm, bool bSuppressLayout)
        {
            if (bSuppressLayout)
            {
                DisableLayoutOnForm(frm, true);
            }
        }

        public static void LocalizeCommit(object obj)
        {
            if (obj is System.Windows.Forms.Form)
            {
                LocalizeCommit((Form)obj);
            }
            else { }//do nothing because we can't change user controls without the parent in winforms
        }

        public static void LocalizeCommit(System.Windows.Forms.Control frm)
        {
            LocalizeCommit(frm, true);
        }

        public static void LocalizeCommit(System.Windows.Forms.Control frm, bool bSuppressLayout)
        {
            // Overrides are applied whether or not layout was suspended, and before layout
            // resumes.
            ProcessFormOverrides(frm);

            if (bSuppressLayout)
            {
                DisableLayoutOnForm(frm, false);
            }
        }

        /// <summary>
        /// Sets both formatting and UI culture on the calling thread only. The reflection step
        /// below extends the change to the defaults.
        /// </summary>
        private static void SetThreadsCulture(CultureInfo info)
        {
            Thread.CurrentThread.CurrentCulture = info;
            Thread.CurrentThread.CurrentUICulture = info;
            SetDefaultCulture(info);
        }

        /// <summary>
        /// Two field-name pairs are tried in separate try blocks, so a missing pair does not stop
        /// the other from being set. Any reflection failure is ignored.
        /// </summary>
        private static void SetDefaultCulture(CultureInfo culture)
        {
            Type type = typeof(System.Globalization.CultureInfo);

            try
            {
                type.InvokeMember("s_userDefaultCulture", BindingFlags.SetField | BindingFlags.Static | BindingFlags.NonPublic, null, culture, new object[] { culture });
                type.InvokeMember("s_userDefaultUICulture", BindingFlags.SetField | BindingFlags.Static | BindingFlags.NonPublic, null, culture, new object[] { culture });
            }
            catch { }

            try
            {
                type.InvokeMember("m_userDefaultCulture", BindingFlags.SetField | BindingFlags.Static | BindingFlags.NonPublic, null, culture, new object[] { culture });
                type.InvokeMember("m_userDefaultUICulture", BindingFlags.SetField | BindingFlags.Static | BindingFlags.NonPublic, null, culture, new object[] { culture });
            }
            catch { }
        }

        /// <summary>
        /// Returns the input unchanged.
        /// </summary>
        public static string TranslateString(string sEnglish)
        {
            return sEnglish;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Pre-order depth-first recursion: each control is added before its children are visited.
        /// </summary>
        private static void GetNestedControlsOnContainer(Control ctrl, Dictionary<string, Control> list)
        {
            if (!list.ContainsKey(ctrl.Name))
                list.Add(ctrl.Name, ctrl);

            for (int i = 0; i < ctrl.Controls.Count; i++)
                GetNestedControlsOnContainer(ctrl.Controls[i], list);
        }

        #endregion Private Methods

        #region Interfaces 

        /// <summary>
        /// Nested controls implementing this interface receive EnableLayout(true) when
        /// LocalizeCommit resumes layout.
        /// </summary>
        public interface IDGLayoutControl
        {
            void EnableLayout(bool bEnable);
        }

        #endregion

        #region Public Properties

        public static string[] AvailableLanguages
        {
            // Returns the stored array itself, so a caller writing into it changes the list for
            // everyone.
            get { return _arAvailableLanguages; }
        }

        public static CultureInfo enUSCulture
        {
            get
            {
                if (_enUSCulture == null)
                {
                    _enUSCulture = CultureInfo.GetCultureInfo("en-US");
                }
                return _enUSCulture;
            }
        }

        /// <summary>
        /// Used in ProcessFormOverrides with hyphens removed to pick the per-culture config folder.
        /// </summary>
        public static string CurrentResourceCultureName
        {
            get { return CurrentResourceCulture.Name; }
        }

        #endregion Public Properties
    }
}
