/*
 * Shows a message box with a "don't show again" check box and remembers the chosen answer per key.
 * Once an answer is remembered, Show returns that stored DialogResult without displaying anything.
 * The remembered answers live in a static dictionary. It is loaded from SettingsService on the
 * first Show and written back under the same settings key after every dialog that is actually
 * shown. The form extends BaseMessageBox, adding height for the check box and placing it near the
 * bottom, left-aligned with the message.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Properties = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    public partial class OptionalMessageBox : BaseMessageBox
    {
        /// <summary>
        /// Maps each key to its remembered answer and is shared by all dialogs. It is null until
        /// LoadSavedOptions runs.
        /// </summary>
        static Dictionary<string, DialogResult> m_savedResults;
        CheckBox dontShowAgain;
        string m_key;

        public static DialogResult Show(string key, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            LoadSavedOptions();
            
            // A remembered key short-circuits: no dialog is built and nothing is saved.
            if (m_savedResults.ContainsKey(key))
            {
                return m_savedResults[key];
            }
            
            OptionalMessageBox msg = new OptionalMessageBox(key, caption, message, buttons, icon);
            DialogResult res = msg.ShowDialog();
            // The answer is stored only when the box was ticked. Show returns early for known
            // keys, so Add only ever sees new keys.
            if (msg.dontShowAgain.Checked)
            {
                m_savedResults.Add(key, res);
            }
            // Saves the full set after every shown dialog, even when nothing was added.
            SaveOptions();
            return res;
        }

        /// <summary>
        /// Same flow as the other overload, except that the dialog is shown modally over the given
        /// owner window.
        /// </summary>
        public static DialogResult Show(IWin32Window parent, string key, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            LoadSavedOptions();

            if (m_savedResults.ContainsKey(key))
            {
                return m_savedResults[key];
            }

            OptionalMessageBox msg = new OptionalMessageBox(key, caption, message, buttons, icon);
            DialogResult res = msg.ShowDialog(parent);
            if (msg.dontShowAgain.Checked)
            {
                m_savedResults.Add(key, res);
            }
            SaveOptions();
            return res;
        }

        
        /// <summary>
        /// Flat key/answer pair, so the dictionary can be stored through SettingsService as an
        /// array. The parameterless constructor gives an empty key and OK, and entries with an
        /// empty key are skipped on load.
        /// </summary>
        public class SerializableSavedResult
        {
            private string key;
            private DialogResult d;

            public string Key
            {
                get { return key; }
                set { key = value; }
            }
            public DialogResult DialogResult
            {
                get { return d; }
                set { d = value; }
            }

            public SerializableSavedResult()
            {
                key = string.Empty;
                d = DialogResult.OK;
            }

            public SerializableSavedResult(string key, DialogResult d)
            {
                this.key = key;
                this.d = d;
            }
        }

        /// <summary>
        /// Reads settings only once per process. Later calls find the dictionary already built. A
        /// missing setting leaves the dictionary empty, and entries with a null or empty key are
        /// skipped.
        /// </summary>
        private static void LoadSavedOptions()
        {
            if (m_savedResults == null)
            {
                m_savedResults = new Dictionary<string, DialogResult>();
                SerializableSavedResult[] s = (SerializableSavedResult[])SettingsService.GetInstance().Deserialize("OptionalDialog:SavedResults", typeof(SerializableSavedResult[]), false);
                if (s != null)
                {
                    foreach (SerializableSavedResult k in s)
                    {
                        if (!string.IsNullOrEmpty(k.Key))
                        {
                            m_savedResults.Add(k.Key, k.DialogResult);
                        }
                    }
                }
            }
        }

        private static void SaveOptions()
        {
            // Does nothing until the options have been loaded. Otherwise it rewrites the whole
            // stored array from the dictionary.
            if (m_savedResults != null)
            {
                List<SerializableSavedResult> l = new List<SerializableSavedResult>();
                foreach (KeyValuePair<string, DialogResult> k in m_savedResults)
                {
                    l.Add(new SerializableSavedResult(k.Key, k.Value));
                }
                SerializableSavedResult[] s = l.ToArray();
                SettingsService.GetInstance().Serialize("OptionalDialog:SavedResults", s, false);
            }
        }

        private static void ClearOptions()
        {
            // Forgets every remembered answer and saves the empty set, so every key prompts again.
            m_savedResults = new Dictionary<string, DialogResult>();
            SaveOptions();
        }

        /// <summary>
        /// Private, so instances only come from Show. The check box text from InitializeComponent
        /// is replaced with the resource string.
        /// </summary>
        private OptionalMessageBox(string key, string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
            : base(title, message, buttons, icon)
        {
            m_key = key;
            this.InitializeComponent();
            Globals.SwitchOffCompatibleTextRendering(this);
            dontShowAgain.Text = Properties.Resources.Label_Text_Dont_Show_Again;
        }

        protected override Size GetOptimumSize()
        {
            Size s = base.GetOptimumSize();
            // Makes room for the check box plus a 4-pixel gap below the base box's content.
            s.Height += (dontShowAgain.Height + 4);
            return s;
        }

        protected override void LayoutControls()
        {
            base.LayoutControls();

            // Example: with a client height of 150 and a check box height of 17, Y = 150 - 12 - 24
            // - 4 - 17 = 93.
            dontShowAgain.Location = new Point(MessageLabel.Location.X, ClientSize.Height - 12 - 24 - 4 - dontShowAgain.Height);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    
}
