using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
#if false // MetadataObject stands twice; MetadataObject.cs is the one built
    /// <summary>
    /// Base for anything the undo controller tracks; Identity must be unique within a controller
    /// because undo and redo mementos are matched to objects by it.
    /// </summary>
    abstract class MetadataObject : IMetadataObject
    {
        protected MetadataEntry m_me;
        protected string m_identity;

        public MetadataObject(MetadataEntry me, string identity)
        {
            m_me = me;
            m_identity = identity;
        }

        #region IMetadataObject Members

        public MetadataEntry MetadataEntry
        {
            get { return m_me; }
            set { m_me = value; }
        }

        public string Identity { get { return m_identity; } }
        
        /// <summary>
        /// The base memento carries only the identity; subclasses add State so undo and redo can
        /// restore a value.
        /// </summary>
        public virtual IMemento Memento
        {
            get
            {
                IMemento memento = new XmlMemento();
                memento.Identity = this.m_identity;
                return memento;
            }
            set
            {
            }
        }

        public virtual void Serialize(){}
        public virtual void Deserialize(){}
        public virtual bool IsDisplayControlDataModified() { return false; }
        public virtual void UpdateDisplayControlFromCache(bool dontUpdateFocused) { }
        public virtual void UpdateCacheFromDisplayControl() { }
        public virtual void ClearDisplayControl() { }

        #endregion
    }

#endif
    /// <summary>
    /// Binds one metadata field, keyed by the field name, between the cached entry and the metadata
    /// service.
    /// </summary>
    class MetadataFieldObject : MetadataObject
    {
        protected MAMUIShared.CoreServices.LocalizedFieldDescription m_lfd;

        public MetadataFieldObject(MetadataEntry me, MAMUIShared.CoreServices.LocalizedFieldDescription lfd)
            :base(me, lfd.Field.Name)
        {
            m_lfd = lfd;
        }

        public override IMemento Memento
        {
            get
            {
                IMemento memento = base.Memento;
                memento.State = m_me.Fields[m_lfd.Field.Name];
                return memento;
            }
            set
            {
                // Writes only to the cache; Serialize must be called afterwards to push the
                // restored value to the service.
                m_me.Fields[m_lfd.Field.Name] = value.State;
            }
        }
        
        public override void Serialize()
        {
            object val = m_me.Fields[m_lfd.Field.Name];
            // DateTime.MinValue is treated as "no date" and sent as null rather than as a real
            // date.
            if (val is DateTime && (DateTime)val == DateTime.MinValue)
            {
                val = null;
            }

            MetadataService.GetInstance().UpdateFieldValue(m_me.urn, m_me.uri, m_lfd.Field.Name, val);
        }
        
        public override void Deserialize()
        {
            object val;
            MetadataService.GetInstance().GetFieldValue(m_me.uri, m_lfd.Field, out val);
            m_me.Fields[m_lfd.Field.Name] = val;
        }
    }

    /// <summary>
    /// Syncs a field with a single WinForms control; the control type is chosen by field datatype,
    /// so a DateTime field must use a NullableDateTimePicker and a numeric field a NumericUpDown or
    /// the casts throw.
    /// </summary>
    class MetadataFieldControlUpdater : MetadataFieldObject
    {
        Control m_DisplayControl;

        public MetadataFieldControlUpdater(MetadataEntry me, MAMUIShared.CoreServices.LocalizedFieldDescription lfd, Control displayControl)
            :base(me, lfd)
        {
            m_DisplayControl = displayControl;
        }

        public override bool IsDisplayControlDataModified()
        {
            bool bModified = false;
            if (m_lfd.Field.Datatype == typeof(System.DateTime))
            {
                DateTime? controlVal = ((MAMUIShared.MiscControls.NullableDateTimePicker)m_DisplayControl).Value;
                object metadataEntryVal = m_me.Fields[m_lfd.Field.Name]; 

                if (controlVal != null)
                {
                    // DateTime.CompareTo(object) returns 1 for a null argument, so a set control
                    // against an empty cache counts as modified.
                    if (((DateTime)controlVal).CompareTo(metadataEntryVal) != 0)
                    {
                        bModified = true;
                    }
                }
                else if (controlVal == null && metadataEntryVal != null)
                {
                    bModified = true;
                }
            }
            else if (m_lfd.IsNumeric())
            {
                // Convert.ToDecimal turns a null cache value into 0, so an empty numeric field and
                // a control showing 0 compare equal.
                decimal metadataEntryVal = Convert.ToDecimal(m_me.Fields[m_lfd.Field.Name]);
                if (((NumericUpDown)m_DisplayControl).Value.CompareTo(metadataEntryVal) != 0)
                {
                    bModified = true;
                }
            }
            else if (m_lfd.Field.Datatype == typeof(Boolean) && (m_DisplayControl.GetType() == typeof(System.Windows.Forms.CheckBox)))
            {
                if (((System.Windows.Forms.CheckBox)m_DisplayControl).Checked.CompareTo(m_me.Fields[m_lfd.Field.Name]) != 0)
                {
                    bModified = true;
                }
            }
            else
            {
            
                string strControlVal = m_DisplayControl.Text;
                object strMetadataEntryVal = m_me.Fields[m_lfd.Field.Name]; 

                // string.CompareTo(null) returns 1, so any control text, even empty, counts as
                // modified against a null cache value.
                if (strControlVal.CompareTo(strMetadataEntryVal) != 0)
                {
                    bModified = true;
                }       
            }
            return bModified;        
        }

        public override IMemento Memento
        {
            get
            {
                return base.Memento;
            }
            set
            {
                base.Memento = value;
            }
        }

        public override void UpdateDisplayControlFromCache(bool dontUpdateFocused)
        {
            // Leaves the focused control alone so a refresh does not overwrite text the user is
            // still typing.
            if (dontUpdateFocused)
            {
                if (m_DisplayControl.Focused)
                {
                    return;
                }
            }
            if (m_lfd.Field.Datatype == typeof(System.DateTime))
            {
                if (m_me.Fields[m_lfd.Field.Name] != null)
                {
                    DateTime metadataEntryVal = (DateTime)m_me.Fields[m_lfd.Field.Name];
                    // Assigns only on a real change so the control does not raise change events
                    // for identical values.
                    if (((MAMUIShared.MiscControls.NullableDateTimePicker)m_DisplayControl).Value == null || ((MAMUIShared.MiscControls.NullableDateTimePicker)m_DisplayControl).Value != metadataEntryVal)
                    {
                        ((MAMUIShared.MiscControls.NullableDateTimePicker)m_DisplayControl).Value = metadataEntryVal;    
                    }    
                }
                else
                {
                    ((MAMUIShared.MiscControls.NullableDateTimePicker)m_DisplayControl).Value = null;
                }
            }
            else if (m_lfd.IsNumeric())
            {
                decimal metadataEntryVal = Convert.ToDecimal(m_me.Fields[m_lfd.Field.Name]);
                if (((NumericUpDown)m_DisplayControl).Value != metadataEntryVal)
                {
                    ((NumericUpDown)m_DisplayControl).Value = metadataEntryVal;
                }
            }
            else if (m_lfd.Field.Datatype == typeof(System.Boolean) && (m_DisplayControl.GetType() == typeof(System.Windows.Forms.CheckBox)))
            {
                // The cast throws if the cached value is null or not a bool.
                if (((System.Windows.Forms.CheckBox)m_DisplayControl).Checked != (bool)m_me.Fields[m_lfd.Field.Name])
                {
                    ((System.Windows.Forms.CheckBox)m_DisplayControl).Checked = (bool)m_me.Fields[m_lfd.Field.Name];
                }
            }
            else
            {
                // A missing key and a null value both display as an empty string.
                if (m_me.Fields.ContainsKey(m_lfd.Field.Name) && m_me.Fields[m_lfd.Field.Name] != null)
                {
                    if (m_DisplayControl.Text != m_me.Fields[m_lfd.Field.Name].ToString())
                    {
                        m_DisplayControl.Text = m_me.Fields[m_lfd.Field.Name].ToString();
                    }
                    
                }
                else  // if we don't have the field, then it's empty string
                {
                    m_DisplayControl.Text = string.Empty;
                }
            }
        }

        public override void UpdateCacheFromDisplayControl()
        {
            // Datetimepicker returns DateTime? -- can be null
            if (m_lfd.Field.Datatype == typeof(System.DateTime))
            {
                // Stores null when the picker is empty; Serialize also maps DateTime.MinValue to
                // null.
                m_me.Fields[m_lfd.Field.Name] = ((MAMUIShared.MiscControls.NullableDateTimePicker)m_DisplayControl).Value;
            }
            else if (m_lfd.IsNumeric())
            {
                m_me.Fields[m_lfd.Field.Name] = ((NumericUpDown)m_DisplayControl).Value;
            }
            else if (m_lfd.Field.Datatype == typeof(Boolean) && (m_DisplayControl.GetType() == typeof(System.Windows.Forms.CheckBox)))
            {
                m_me.Fields[m_lfd.Field.Name] = ((System.Windows.Forms.CheckBox)m_DisplayControl).Checked;
            }
            else
            {
                m_me.Fields[m_lfd.Field.Name] = m_DisplayControl.Text;
            }
        }

        public override void ClearDisplayControl()
        {
            if (m_lfd.Field.Datatype == typeof(System.DateTime))
            {
                ((MAMUIShared.MiscControls.NullableDateTimePicker)m_DisplayControl).Value = null;
            }
            // clear the numerics
            else if (m_lfd.IsNumeric())
            {
                ((NumericUpDown)m_DisplayControl).Value = Convert.ToDecimal(0);
            }
            else if (m_lfd.Field.Datatype == typeof(Boolean) && (m_DisplayControl.GetType() == typeof(System.Windows.Forms.CheckBox)))
            {
                ((System.Windows.Forms.CheckBox)m_DisplayControl).Checked = false;
            }
            else
            {
                m_DisplayControl.Text = "";
            }
        }
    }

    /// <summary>
    /// Binds a field to a PropertyGrid row; m_currentValue holds the grid's edited value, and the
    /// cache is keyed by the PropertySpec name rather than the field name.
    /// </summary>
    class MetadataFieldPropertyUpdater : MetadataFieldObject, IPropertySpec
    {
        PropertySpec m_ps;
        PropertyGrid m_pg;
        object m_currentValue;

        #region IPropertySpec Members

        public Attribute[] Attributes
        {
            get { return m_ps.Attributes; }
            set { m_ps.Attributes = value; }
        }

        public string Category
        {
            get { return m_ps.Category; }
            set { m_ps.Category = value; }
        }

        public string ConverterTypeName
        {
            get { return m_ps.ConverterTypeName; }
            set { m_ps.ConverterTypeName = value; }
        }

        public object DefaultValue
        {
            get { return m_ps.DefaultValue; }
            set { m_ps.DefaultValue = value; }
        }

        public string Description
        {
            get { return m_ps.Description; }
            set { m_ps.Description = value; }
        }

        public string EditorTypeName
        {
            get { return m_ps.EditorTypeName; }
            set { m_ps.EditorTypeName = value; }
        }

        public string Name
        {
            get { return m_ps.Name; }
            set { m_ps.Name = value; }
        }
        public string TypeName
        {
            get { return m_ps.TypeName; }
            set { m_ps.TypeName = value; }
        }
        public object CurrentValue
        {
            get { return m_currentValue; }
            set { m_currentValue = value; }
        }

        #endregion

        public MetadataFieldPropertyUpdater(MetadataEntry me, MAMUIShared.CoreServices.LocalizedFieldDescription lfd, PropertySpec ps, PropertyGrid pg)
            : base(me, lfd)
        {
            m_ps = ps;
            m_pg = pg;
        }

        public override bool IsDisplayControlDataModified()
        {
            // Two nulls are equal; a null cache against a set value is a change; otherwise Equals
            // on the cached value decides.
            if (m_me.Fields[m_ps.Name] == null && m_currentValue == null)
                return false;

            if (m_me.Fields[m_ps.Name] == null && m_currentValue != null)
                return true;

            object metaEntryVal = m_me.Fields[m_ps.Name];

            if (metaEntryVal.Equals(m_currentValue))
                return false;
            
            return true;
        }

        public override void UpdateDisplayControlFromCache(bool dontUpdateFocused)
        {
            if (dontUpdateFocused)
            {
                // Skips the refresh when the grid's selected row is this property, so an edit in
                // progress survives.
                if (m_pg.SelectedGridItem != null && m_pg.SelectedGridItem.PropertyDescriptor != null)
                {
                    if (m_pg.SelectedGridItem.PropertyDescriptor.Name == m_ps.Name)
                        return;
                }
            }

            if (m_currentValue == null && m_me.Fields[m_ps.Name] != null
                || m_currentValue != null && !m_currentValue.Equals(m_me.Fields[m_ps.Name]))
            {
                m_currentValue = m_me.Fields[m_ps.Name];
                // Refreshes the whole grid, so only do it when the value has actually changed.
                m_pg.Refresh();
            }
        }

        public override void UpdateCacheFromDisplayControl()
        {
            m_me.Fields[m_ps.Name] = m_currentValue;
        }

        /// <summary>
        /// Intentionally empty; grid rows are not cleared.
        /// </summary>
        public override void ClearDisplayControl()
        {
        }
    }

    /// <summary>
    /// Registers the keyword list under a fixed identity so undo entries can target it; it uses the
    /// base no-op behaviour.
    /// </summary>
    class KeywordUpdater : MetadataObject
    {
        ListView m_ListView;

        public KeywordUpdater(MetadataEntry me, ListView listView)
            : base(me, "Keywords.InternalIdentity")
        {
            m_ListView = listView;
        }
    }

    class KeywordImageUndoData : ICloneable
    {
        List<KeywordImage> m_KeywordImageList;
        List<KeywordImage> m_AddedKeywordImageList;
        List<KeywordImage> m_RemovedKeywordImageList;
        List<KeywordImage> m_ModifiedKeywordImageList;

        public KeywordImageUndoData()
        {
            m_KeywordImageList = new List<KeywordImage>();
            m_AddedKeywordImageList = new List<KeywordImage>();
            m_RemovedKeywordImageList = new List<KeywordImage>();
            m_ModifiedKeywordImageList = new List<KeywordImage>();
        }

        public List<KeywordImage> KeywordImages
        {
            get { return m_KeywordImageList; }
        }

        public List<KeywordImage> AddedKeywordImages
        {
            get { return m_AddedKeywordImageList; }
        }

        public List<KeywordImage> RemovedKeywordImages
        {
            get { return m_RemovedKeywordImageList; }
        }

        public List<KeywordImage> ModifiedKeywordImages
        {
            get { return m_ModifiedKeywordImageList; }
        }

        #region ICloneable Members

        /// <summary>
        /// Deep copy: every KeywordImage in all four lists is cloned, so later edits to the
        /// originals do not change the undo snapshot.
        /// </summary>
        public object Clone()
        {
            KeywordImageUndoData retVal = new KeywordImageUndoData();

            foreach (KeywordImage ki in this.AddedKeywordImages)
            {
                retVal.AddedKeywordImages.Add((KeywordImage)ki.Clone());
            }

            foreach (KeywordImage ki in this.KeywordImages)
            {
                retVal.KeywordImages.Add((KeywordImage)ki.Clone());
            }

            foreach (KeywordImage ki in this.ModifiedKeywordImages)
            {
                retVal.ModifiedKeywordImages.Add((KeywordImage)ki.Clone());
            }

            foreach (KeywordImage ki in this.RemovedKeywordImages)
            {
                retVal.RemovedKeywordImages.Add((KeywordImage)ki.Clone());
            }

            return retVal;
        }

        #endregion
    }
}
