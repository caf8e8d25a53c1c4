/*
 * Turns the WinForms PropertyGrid into a metadata field editor that moves between fields with Tab
 * and filters typing by field type. The constructor puts a MyServiceProvider into the grid's
 * internal view through reflection, so the view's IUIService requests reach MyUIService, which
 * replaces the built-in value error dialog with a beep. On each selection change the grid finds
 * the internal edit TextBox once, caches it in m_textBox, and rewires its KeyPress and TextChanged
 * handlers. Both handlers read the MFTypeAttribute of the selected property to decide what is
 * allowed. KeyPress drops disallowed keys and, on paste, sets bCheckInput so the next TextChanged
 * trims or filters the whole text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Globalization;

using System.Drawing;
using System.Windows.Forms.Design;
using System.Media;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    /// Every property edited here needs an MFTypeAttribute, because the edit handlers read its
    /// MFType directly from the selected descriptor.
    /// </summary>
    public class MediaFrameCustomPropertyGrid : PropertyGrid
    {
        /// <summary>
        /// The grid view's internal edit box, found on the first selection change and reused for
        /// every later one; its handlers are detached and reattached each time the selection
        /// changes.
        /// </summary>
        System.Windows.Forms.TextBox m_textBox = null;
        /// <summary>
        /// Set by KeyPress when Ctrl+V arrives and cleared by the next TextChanged once it has
        /// filtered the pasted text.
        /// </summary>
        bool bCheckInput = false;
        string m_lastValidText = string.Empty;

        public MediaFrameCustomPropertyGrid()
        {
            // Disable toolbar
            this.ToolbarVisible = false;

            // Disable Help
            this.HelpVisible = false;

            // Initialize the sorting by nosorting
            this.PropertySort = PropertySort.NoSort;

            FieldInfo fi;
            // Add overrides to custom grid
            foreach (Control ctrl in this.Controls)
            {
                // The grid view is an internal type, so it is matched by its full type name,
                // ignoring case.
                if (String.Compare(ctrl.GetType().FullName,
                    "System.Windows.Forms.PropertyGridInternal.PropertyGridView",
                    true, CultureInfo.InvariantCulture) == 0)
                {
                    // Replacing the view's private service provider routes its IUIService lookups
                    // to MyServiceProvider, whose MyUIService intercepts the error dialog.
                    fi = ctrl.GetType().GetField("serviceProvider",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                    // Mono's grid view has no such field: its errors go to PropertyGrid.ShowError.
                    if (fi != null)
                        fi.SetValue(ctrl, new MyServiceProvider(this));
                }
            }
        }

        /// <summary>
        /// Declared with new, so the selection reset runs only when the object is assigned through
        /// a MediaFrameCustomPropertyGrid reference; assigning through a PropertyGrid reference
        /// calls the base property directly.
        /// </summary>
        public new object SelectedObject
        {
            get { return base.SelectedObject; }
            set
            {
                base.SelectedObject = value;

                try
                {
                    // Selects the first item under the current item's parent, which is the top row
                    // of its group. With no selected item or no parent this throws, and the empty
                    // catch keeps the default selection.
                    this.SelectedGridItem = this.SelectedGridItem.Parent.GridItems[0];
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Walks depth-first in display order, adding an item only if it edits a property (category
        /// rows have no descriptor) and descending only into expanded items. Example: an expanded
        /// category holding field A and a collapsed field B with child E gives [A, B].
        /// </summary>
        private void AddExpandedItems(GridItem parent, IList items)
        {
            if (parent.PropertyDescriptor != null)
            {
                items.Add(parent);
            }

            if (parent.Expanded)
            {
                foreach (GridItem gi in parent.GridItems)
                {
                    AddExpandedItems(gi, items);
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            // Tab and Shift+Tab step through every visible field across all categories, and leave
            // the grid when they pass either end.
            if (keyData == Keys.Tab || keyData == (Keys.Tab | Keys.Shift))
            {
                GridItem old = this.SelectedGridItem;
                GridItem root = old;
                // Walking up to the root gives the whole visible list of fields, not just the
                // current category. With no selected item the list stays empty.
                while (root != null && root.Parent != null)
                {
                    root = root.Parent;
                }

                ArrayList items = new ArrayList();
                if (root != null)
                    AddExpandedItems(root, items);

                if (old != null)
                {
                    // IndexOf gives -1 when the selection is not in the list, as for a category
                    // row. Tab then selects the first field (index 0), and Shift+Tab selects the
                    // last field and leaves the grid.
                    int idx = items.IndexOf(old);
                    if ((keyData & Keys.Shift) == Keys.Shift)
                    {
                        --idx;

                        // Before the first field, the last field is selected so the grid resumes
                        // there later, and focus moves to the previous control. Example: with
                        // fields [A, B, C] and A selected, idx becomes -1, C is selected and focus
                        // moves backward.
                        if (idx < 0)
                        {
                            idx = items.Count - 1;
                            this.SelectedGridItem = (GridItem)items[idx];
                            //have MetaStage parent select the segment grid
                            Parent.SelectNextControl(this, false, true, true, true);
                            return true;
                        }
                        else
                        {
                            this.SelectedGridItem = (GridItem)items[idx];
                            if (this.SelectedGridItem.GridItems.Count > 0)
                            {
                                // Moving backward onto a parent item collapses it, so its children
                                // drop out of the list on the next press.
                                this.SelectedGridItem.Expanded = false;
                            }
                        }
                    }
                    else
                    {
                        ++idx;

                        // Past the last field, the first field is selected and focus moves to the
                        // next control. Example: with [A, B, C] and C selected, idx becomes 3,
                        // which equals Count, so A is selected and focus moves on.
                        if (idx >= items.Count)
                        {
                            idx = 0;
                            this.SelectedGridItem = (GridItem)items[idx];
                            //have MetaStage parent select the segment grid
                            base.Parent.SelectNextControl(this, true, true, true, true);
                            return true;
                        }
                        else
                        {
                            this.SelectedGridItem = (GridItem)items[idx];
                            if (this.SelectedGridItem.GridItems.Count > 0)
                            {
                                // Moving forward onto a parent item expands it, so the next Tab
                                // enters its children, because the list is rebuilt from the
                                // expanded state on every press.
                                this.SelectedGridItem.Expanded = true;
                            }
                        }
                    }
                    // Returning true marks the key as handled, so the base grid does not run its
                    // own Tab handling.
                    return true;
                }
            }
            // Other keys, and Tab with no selected item, get the default processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnSelectedGridItemChanged(SelectedGridItemChangedEventArgs e)
        {
            // Returning before the base call also means SelectedGridItemChanged is not raised for
            // this change.
            if (ActiveControl == null)
                return;

            Control ctrl = this.ActiveControl;

            GridItem griditem = base.SelectedGridItem;

            // Removing the handlers first keeps the box to one subscription each, since the same
            // box serves every item. Resetting autocomplete keeps a field that is not a List from
            // inheriting the previous field's suggestions.
            if (m_textBox != null)
            {
                m_textBox.TextChanged -= new EventHandler(m_textBox_TextChanged);
                m_textBox.KeyPress -= new KeyPressEventHandler(m_textBox_KeyPress);
                m_textBox.AutoCompleteMode = AutoCompleteMode.None;
            }

            if (m_textBox == null)
            {
                foreach (Control c in ctrl.Controls)
                {
                    // The edit box is another internal type, matched here by its runtime name.
                    if (c.GetType().ToString() == "System.Windows.Forms.PropertyGridInternal.PropertyGridView+GridViewEdit")
                    {
                        if (c is TextBox)
                        {
                            m_textBox = c as TextBox;
                            break;
                        }
                    }
                }
            }

            // A category row has no property descriptor and gets no edit handlers.
            if (m_textBox != null && griditem != null && griditem.PropertyDescriptor != null)
            {
                m_textBox.TextChanged += new EventHandler(m_textBox_TextChanged);
                m_textBox.KeyPress += new KeyPressEventHandler(m_textBox_KeyPress);

                MFTypeAttribute mfTypeAttrib = base.SelectedGridItem.PropertyDescriptor.Attributes[typeof(MFTypeAttribute)] as MFTypeAttribute;
                // Autocomplete is offered only for List fields that edit as plain strings. The
                // suggestions are the converter's standard values, loaded into a new collection on
                // each selection.
                if (base.SelectedGridItem.PropertyDescriptor.Converter is StringConverter && mfTypeAttrib.MFType == MetadataFieldType.List)
                {
                    m_textBox.AutoCompleteMode = AutoCompleteMode.Append;
                    m_textBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    m_textBox.AutoCompleteCustomSource = new AutoCompleteStringCollection();

                    ICollection col
                        = base.SelectedGridItem.PropertyDescriptor.Converter.GetStandardValues();
                    foreach (object o in col)
                    {
                        m_textBox.AutoCompleteCustomSource.Add(o.ToString());
                    }
                }
            }
            base.OnSelectedGridItemChanged(e);
        }

        /// <summary>
        /// True for the numeric field types, which get digit-only key filtering and numeric paste
        /// filtering.
        /// </summary>
        private bool IsNumerical(MetadataFieldType val)
        {
            if (val == MetadataFieldType.Integer ||
                val == MetadataFieldType.Double ||
                val == MetadataFieldType.Float ||
                val == MetadataFieldType.BigInteger ||
                val == MetadataFieldType.BigInteger)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the maximum text length for string field types and 0 for any other type; callers
        /// treat a positive result both as "is a string" and as the limit. Example: LongString
        /// gives int.MaxValue, which is effectively no limit, and ShortString gives 256.
        /// </summary>
        private int IsString(MetadataFieldType val)
        {
            if (val == MetadataFieldType.LongString)
            {
                return int.MaxValue;
            }
            if (val == MetadataFieldType.String)
            {
                return 50;
            }
            if (val == MetadataFieldType.String)
            {
                return 2000;
            }
            if (val == MetadataFieldType.ShortString)
            {
                return 256;
            }
            return 0;
        }
        
        /// <summary>
        /// Runs before a typed character enters the box, and setting e.Handled drops the character.
        /// Pasted text does not pass these per-key checks, so a paste only sets bCheckInput for
        /// TextChanged to clean up afterwards.
        /// </summary>
        private void m_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {

            MFTypeAttribute mfTypeAttrib = base.SelectedGridItem.PropertyDescriptor.Attributes[typeof(MFTypeAttribute)] as MFTypeAttribute;
            
            MetadataFieldType type;
            type = mfTypeAttrib.MFType;

            if (IsNumerical(type))
            {


                // Is a float verify the key press first.
                bool isAFloat = (type == MetadataFieldType.Double || type == MetadataFieldType.Float);

                // Only allow digits, the decimal separator, the negative sign, back space and paste
                string textContents = m_textBox.Text; // Uses the text box itself and not the property

                // Key filtering uses the current culture's separators, while paste filtering in
                // TextChanged keeps only '.', '-', the culture's decimal separator and ASCII digits.
                NumberFormatInfo numberInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                string decimalSeperaterValue = numberInfo.NumberDecimalSeparator;
                string thousandsSeperatorValue = numberInfo.NumberGroupSeparator;
                string negativeSignValue = numberInfo.NegativeSign;

                string keyValue = e.KeyChar.ToString();

                // allow digits
                if (char.IsDigit(e.KeyChar))
                {
                    return;
                }
                else
                {
                    // allow decimal separate - can only have one if a float allowed
                    if (keyValue.Equals(decimalSeperaterValue)
                        && isAFloat && (!textContents.Contains(decimalSeperaterValue)))
                    {
                        return;
                    }

                    // allow negative sign 
                    if (keyValue.Equals(negativeSignValue))
                    {
                        return;
                    }

                    if (e.KeyChar == 8) // allow back space 
                    {
                        return;
                    }
                    // paste here
                    if (e.KeyChar == 22)
                    {
                        bCheckInput = true;
                        return;
                    }
                    // Any other key is dropped for numeric fields, including letters and the group
                    // separator.
                    e.Handled = true;
                }
            }
            else if (IsString(type) > 0)
            {
                string textContents = (sender as TextBox).Text;
                // Once the text reaches the type's limit, every key except backspace is dropped,
                // Ctrl+V included. Example: a ShortString field holding 256 characters accepts
                // only backspace.
                if (textContents.Length >= IsString(type) && e.KeyChar != 8)
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    // paste here
                    if (e.KeyChar == 22)
                    {
                        bCheckInput = true;
                        return;
                    }

                }


                        
            }

        }

        private void m_textBox_TextChanged(object sender, EventArgs e)
        {
            if (base.SelectedGridItem.PropertyDescriptor == null)
                return;

            MFTypeAttribute mfTypeAttrib = base.SelectedGridItem.PropertyDescriptor.Attributes[typeof(MFTypeAttribute)] as MFTypeAttribute;
            Type sendingType = sender.GetType();
            PropertyInfo pi = sendingType.GetProperty("Modified");
            bool modified = (bool)pi.GetValue(sender, null);

            // For List fields the text turns red while it matches no suggestion, compared
            // case-insensitively, and empty text counts as a match. Example: with suggestions
            // "Left" and "Right", "left" keeps the normal colour and "lef" turns red.
            if (mfTypeAttrib.MFType == MetadataFieldType.List)
            {
                // if the text in the box is not an existing entry in the list then we must show that it is not
                bool bTextInList = false;
                if (m_textBox.Text.Length == 0) bTextInList = true;
                else
                {
                    foreach (string entry in m_textBox.AutoCompleteCustomSource)
                    {
                        if (entry.ToUpper() == m_textBox.Text.ToUpper())
                        {
                            bTextInList = true;
                            break;
                        }
                    }
                }

                if (bTextInList)
                    m_textBox.ForeColor = SystemColors.ControlText;
                else
                    m_textBox.ForeColor = Color.Red;
            }


            // After a paste, trim or filter the text in the box according to the field type
            if (bCheckInput)
            {
                // Remember the original position of the cursor
                int selectionStart = m_textBox.SelectionStart;

                // The cleaned text starts as the current text, so a field type that is neither a
                // string nor numeric is left unchanged.
                string textContents = m_textBox.Text;

                // Handle string processing
                int strStatus = IsString(mfTypeAttrib.MFType);
                if (strStatus > 0)
                {
                    if (m_textBox.Text.Length > strStatus)
                    {
                        // Example: a paste that leaves 300 characters in a ShortString box keeps
                        // the first 256.
                        textContents = m_textBox.Text.Substring(0, strStatus);
                    }
                }
                // Handle numerical processing
                else if (IsNumerical(mfTypeAttrib.MFType))
                {
                    string ss = m_textBox.Text;
                    textContents = "";

                    // This strips everything but ASCII digits, '.', '-' and the culture's decimal
                    // separator and does not limit how many separators or signs remain.
                    // Example: with '.' as decimal separator, "1,234.5x" becomes "1234.5".
                    foreach (char c in ss)
                    {
                        // Check for numbers, also make sure that the '.' and '-' are added
                        if (c >= '0' && c <= '9' || c == '.' || c == '-'
                            || c.ToString() == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                        {

                            textContents += c;
                        }
                    }


                }


                // Finish
                bCheckInput = false;
                // The flag is cleared before the text is reassigned because the assignment raises
                // TextChanged again, and that nested call then skips this block. Comparing first
                // avoids a second change, and its event, when filtering altered nothing.
                if (m_textBox.Text != textContents)
                {
                    m_textBox.Text = textContents;
                }

                // Set the cursor back to the old value
                m_textBox.Select(selectionStart, 0);


            }
        }
    }

    /// <summary>
    /// Tags a property with its metadata field type. The grid's handlers read MFType from the
    /// selected descriptor to choose length limits, numeric filtering and list autocomplete.
    /// </summary>
    public class MFTypeAttribute : Attribute
    {
        public MFTypeAttribute(MetadataFieldType m)
        {
            mfType = m;
        }


        private MetadataFieldType mfType;
        public MetadataFieldType MFType
        {
            get
            {
                return mfType;
            }
            set
            {
                mfType = value;
            }
        }
    }

    // This the UI class that implements dialog box stuff
    internal class MyUIService : IUIService
    {
        /// <summary>
        /// The grid that owns the dialogs this service shows.
        /// </summary>
        private PropertyGrid propertyGrid;
        internal MyUIService(PropertyGrid grid)
        {
            this.propertyGrid = grid;
        }

        public bool CanShowComponentEditor(object component)
        {
            return false;
        }

        public IWin32Window GetDialogOwnerWindow()
        {
            return null;
        }

        public void SetUIDirty()
        {
        }

        public bool ShowComponentEditor(object component, IWin32Window parent)
        {
            return false;
        }

        /// <summary>
        /// The grid's internal error dialog, shown when an entered value is rejected, is replaced
        /// by a beep and a Cancel result. Any other form is shown modally with the grid as owner,
        /// and a null form also gives Cancel.
        /// </summary>
        public DialogResult ShowDialog(Form form)
        {
            if (form != null)
            {


                // This is were we hook into the dialog internal
                // proertyGrid is the PropertyGrid object.
                if (
                    String.Compare(
                       form.GetType().FullName,
                       "System.Windows.Forms.PropertyGridInternal.GridErrorDlg",
                       true,
                       CultureInfo.InvariantCulture) == 0)
                {
                    SystemSounds.Beep.Play();
                    return DialogResult.Cancel;
                }
                return form.ShowDialog(this.propertyGrid);

            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Errors that come with an exception go to MessageBoxEx together with that exception; the
        /// message-only overload uses the standard MessageBox.
        /// </summary>
        public void ShowError(Exception ex, string message)
        {
            MessageBoxEx.Show(message, ex, "Property Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowError(Exception ex)
        {
            MessageBoxEx.Show("An error has occurred processing this property", ex, "Property Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowError(string message)
        {
            System.Windows.Forms.MessageBox.Show(message,
                    "Property Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
        }

        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, caption, buttons);
        }

        public void ShowMessage(string message, string caption)
        {
            System.Windows.Forms.MessageBox.Show(message, caption);
        }

        public void ShowMessage(string message)
        {
            System.Windows.Forms.MessageBox.Show(message);
        }

        public bool ShowToolWindow(Guid toolWindow)
        {
            return false;
        }

        public IDictionary Styles
        {
            get
            {
                return null;
            }
        }
    }

    // Provides the base IUIService implementation
    internal class MyServiceProvider : IServiceProvider
    {
        private MyUIService service;

        internal MyServiceProvider(PropertyGrid grid)
        {
            this.service = new MyUIService(grid);
        }

        /// <summary>
        /// Each IUIService request gets the same MyUIService instance, built once for the grid; any
        /// other service type gets null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IUIService))
            {


                // Returns new instance of my custom UI Service
                return service;
            }
            else
                return null;

        }
    }
}
