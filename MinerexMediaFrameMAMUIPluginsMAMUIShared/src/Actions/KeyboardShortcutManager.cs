/*
 * Maps each Command to a Windows Forms key combination through one shared instance, and applies
 * those mappings to menus and key lookups. GetInstance creates the manager lazily with an empty
 * dictionary, so Deserialize must run before the indexer, GetKeys, GetCommand or
 * AssignShortcutToMenu see any bindings. Deserialize discards the current entries and reloads the
 * built-in defaults. Lookups go both ways: command to keys through the indexer or GetKeys, and
 * keys to command through a linear scan in GetCommand.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Actions
{
    public class KeyboardShortcutManager
    {
        /// <summary>
        /// Pairs a command with its key combination through read/write properties; the
        /// parameterless constructor starts both at None.
        /// </summary>
        public class SerializableCommandKey
        {
            public SerializableCommandKey()
            {
                cmd = Command.None;
                keys = Keys.None;
            }
            public SerializableCommandKey(Command keyCommand, Keys keyCombination)
            {
                cmd = keyCommand;
                keys = keyCombination;
            }

            public Command KeyCommand
            {
                set { cmd = value; }
                get { return cmd; }
            }

            public Keys KeyCombination
            {
                get { return keys; }
                set { keys = value; }
            }
            Command cmd;
            Keys keys;
        }

        #region Const/Enm/Delegates
        
        private const string USERKEYS = "UserKeys";

        /// <summary>
        /// None is the result GetCommand gives when no binding matches. In the defaults, the Media_
        /// entries are bound to single keys with no modifier.
        /// </summary>
        public enum Command
        {
	        None,
            Copy,
            Cut,
	        Paste,
	        Delete,
	        Rename,
	        MoveUp,
	        MoveDown,
	        MarkIn,
	        MarkOut,
	        CreateKeyword,
	        New,
	        Refresh,
	        CreateProxy,
	        Synchronize,
	        Consolidate,
	        Subclip,
	        Trim,
	        RemoveFromGroup,
	        AddToNewGroup,
	        Properties,
	        AddToPersonalFavorites,
	        AudioSettings,
	        AddToStoryboard,
	        SelectAll,
	        Deselect,
	        Print,

			// media commands.
	        Media_Play,
	        Media_Stop,
	        Media_PlayStopToggle,
	        Media_Rewind,
	        Media_FastForward,
	        Media_Back1Frame,
	        Media_Forward1Frame,
	        Media_Back10Frames,
	        Media_Forward10Frames,
	        Media_MarkIn,
	        Media_MarkOut,
	        Media_PlayFromStart,
			Media_AutoMark,
			Media_AddKeyFrame
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test keeps two threads that both saw null from each creating a manager.
        /// </summary>
        public static KeyboardShortcutManager GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(KeyboardShortcutManager))
                {
                    if (instance == null)
                        instance = new KeyboardShortcutManager();
                }
            }
            return instance;
        }
        #endregion
        #region Constructors/Initializers
        private KeyboardShortcutManager()
        {
            m_keyLookup = new Dictionary<Command, Keys>();
        }
        #endregion
        #region Destructor
        ~KeyboardShortcutManager()
        {
            instance = null;
        }
        #endregion
        #region Private Methods

        public void Serialize()
        {}

        public void Deserialize()
        {
            // clear any user keys
            m_keyLookup.Clear();
            // Runs after the clear because Dictionary.Add throws on a key already present, so a
            // second call without the clear would fail at the first Add.
            BuildDefaultShortcutKeys();
        }

        private void BuildDefaultShortcutKeys()
        {
            m_keyLookup.Add(Command.Copy, Keys.Control | Keys.C);
            m_keyLookup.Add(Command.Cut, Keys.Control | Keys.X);
			m_keyLookup.Add(Command.Paste, Keys.Control | Keys.V);
			m_keyLookup.Add(Command.Rename, Keys.Control | Keys.R);
			m_keyLookup.Add(Command.Delete, Keys.Delete);
			m_keyLookup.Add(Command.MoveUp, Keys.Control | Keys.RButton | Keys.MButton | Keys.Space);
			m_keyLookup.Add(Command.MoveDown, Keys.Control | Keys.Back | Keys.Space);
			m_keyLookup.Add(Command.MarkIn, Keys.Control | Keys.I);
			m_keyLookup.Add(Command.MarkOut, Keys.Control | Keys.O);
			m_keyLookup.Add(Command.CreateKeyword, Keys.F3);
			m_keyLookup.Add(Command.New, Keys.Control | Keys.N);
			m_keyLookup.Add(Command.Refresh, Keys.F5);
			m_keyLookup.Add(Command.CreateProxy, Keys.Control | Keys.Y);
			m_keyLookup.Add(Command.Synchronize, Keys.Control | Keys.H);
			m_keyLookup.Add(Command.Consolidate, Keys.Control | Keys.O);
			m_keyLookup.Add(Command.Subclip, Keys.Control | Keys.B);
			m_keyLookup.Add(Command.Trim, Keys.Control | Keys.T);
			m_keyLookup.Add(Command.RemoveFromGroup, Keys.Control | Keys.F);
			m_keyLookup.Add(Command.AddToNewGroup, Keys.Control | Keys.G);
			m_keyLookup.Add(Command.Properties, Keys.Control | Keys.P);
			m_keyLookup.Add(Command.AddToPersonalFavorites, Keys.Control | Keys.K);
			m_keyLookup.Add(Command.AudioSettings, Keys.Control | Keys.A);
			m_keyLookup.Add(Command.AddToStoryboard, Keys.Control | Keys.S);
			m_keyLookup.Add(Command.SelectAll, Keys.Control | Keys.A);
			m_keyLookup.Add(Command.Deselect, Keys.Control | Keys.D);
			m_keyLookup.Add(Command.Print, Keys.Control | Keys.P);

			m_keyLookup.Add(Command.Media_PlayStopToggle, Keys.Space);
			m_keyLookup.Add(Command.Media_Play, Keys.W);
			m_keyLookup.Add(Command.Media_Rewind, Keys.E);
			m_keyLookup.Add(Command.Media_FastForward, Keys.R);
			m_keyLookup.Add(Command.Media_Back1Frame, Keys.A);
			m_keyLookup.Add(Command.Media_Forward1Frame, Keys.S);
			m_keyLookup.Add(Command.Media_Back10Frames, Keys.D);
			m_keyLookup.Add(Command.Media_Forward10Frames, Keys.F);
			m_keyLookup.Add(Command.Media_MarkIn, Keys.I);
			m_keyLookup.Add(Command.Media_MarkOut, Keys.O);
			m_keyLookup.Add(Command.Media_PlayFromStart, Keys.Q);
			m_keyLookup.Add(Command.Media_AutoMark, Keys.F4);
			m_keyLookup.Add(Command.Media_AddKeyFrame, Keys.Insert);
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns Keys.None for an unbound command instead of throwing, unlike GetKeys.
        /// </summary>
        public Keys this[Command cmd] 
		{
            get 
			{
                if(!m_keyLookup.ContainsKey(cmd))
                    return Keys.None;
                return m_keyLookup[cmd];
            }
        }

	    /// <summary>
	    /// Builds the modifier prefix in fixed Ctrl, Alt, Shift order, joined by '+', with a
	    /// trailing '+' when any modifier is present. For example, Control|Shift|OemPeriod gives
	    /// "Ctrl+Shift+", and a value with no modifier gives an empty string.
	    /// </summary>
	    private string GetModifiers(Keys keys)
	    {
		    string modifiers = string.Empty;

		    if((keys & Keys.Control) == Keys.Control)
		    {
			    if (modifiers.Length > 0)
				    modifiers = modifiers + "+";
			    modifiers = modifiers + "Ctrl";
		    }

		    if((keys & Keys.Alt) == Keys.Alt)
		    {
			    if (modifiers.Length > 0)
				    modifiers = modifiers + "+";
			    modifiers = modifiers + "Alt";
		    }

		    if((keys & Keys.Shift) == Keys.Shift)
		    {
			    if (modifiers.Length > 0)
				    modifiers = modifiers + "+";
			    modifiers = modifiers + "Shift";
		    }

		    if (modifiers.Length > 0)
                modifiers = modifiers + "+";

		    return modifiers;
	    }

	    /// <summary>
	    /// Unbound commands get no shortcut, and the shortcut is hidden on the item. Otherwise the
	    /// stored keys are assigned, and when they contain the OemPeriod or Oemcomma bits the
	    /// display text is set explicitly, so Ctrl+OemPeriod shows as "Ctrl+.". The period test
	    /// runs first, so a value that matches both gets the period text.
	    /// </summary>
	    public void AssignShortcutToMenu(Command cmd, ToolStripMenuItem item)
	    {
		    if(!m_keyLookup.ContainsKey(cmd))
		    {
                item.ShortcutKeys = Keys.None;
			    item.ShowShortcutKeys = false;

			    return;
		    }

            item.ShortcutKeys = m_keyLookup[cmd];
            if ((item.ShortcutKeys & Keys.OemPeriod) == Keys.OemPeriod) {
                item.ShortcutKeyDisplayString = GetModifiers(item.ShortcutKeys) + ".";
            }
            else if ((item.ShortcutKeys & Keys.Oemcomma) == Keys.Oemcomma) {
                item.ShortcutKeyDisplayString = GetModifiers(item.ShortcutKeys) + ",";
            }

            item.ShowShortcutKeys = true;
	    }

        // returns the key code for the specified command.
	    public Keys GetKeys(Command cmd)
	    {
		    // Throws KeyNotFoundException for a command with no binding, including before
		    // Deserialize has run.
		    return m_keyLookup[cmd];
	    }

        // returns the command for the specified keys.
	    public Command GetCommand(Keys keyData)
	    {
		    // Compares the whole key value, so keyData must carry the same modifier bits as the
		    // stored combination: Ctrl+C finds Copy, but C alone does not.
		    foreach(Command cmd in m_keyLookup.Keys)
		    {
			    if(m_keyLookup[cmd] == keyData)
				    return cmd;
		    }

		    return Command.None;
	    }
        #endregion
        #region Private Variables
        /// <value>
        /// Stores the configured key combinations for each command.
        /// </value>
        Dictionary<Command, Keys> m_keyLookup;
        private static volatile KeyboardShortcutManager instance;
        #endregion
    }
}
