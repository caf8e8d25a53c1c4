/*
 * Supplies PropertyGrid helpers for metadata fields. LongStringEditor opens a modal text dialog
 * whose length limit depends on the field's metadata type. OptionCoverter offers a drop-down of
 * suggested strings read from the static OptionContainer.items array, which every converter
 * instance shares.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    public class LongStringEditor : UITypeEditor
    {
        public LongStringEditor() : base() { }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show a button that opens EditValue, rather than a drop-down.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // 256 is the limit for any field type not listed below. For example, a property tagged
            // enumEssenceCopyright gets 50, enumEssenceComments gets 2000 and
            // enumEssenceWebAddress gets int.MaxValue.
            int maxLen = 256;

            // The field type comes from the MFTypeAttribute on the edited property, so the
            // property must carry one.
            MFTypeAttribute mfTA = (context.PropertyDescriptor.Attributes[typeof(MFTypeAttribute)]) as MFTypeAttribute;

            switch (mfTA.MFType)
            {
                case MetadataFieldType.enumEssenceWebAddress:
                    maxLen = int.MaxValue;
                    break;
                case MetadataFieldType.enumEssenceCopyright:
                    maxLen = 50;
                    break;
                case MetadataFieldType.enumEssenceComments:
                    maxLen = 2000;
                    break;
                case MetadataFieldType.enumEssenceDescription:
                    maxLen = 256;
                    break;
            }

            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // The grid is reached through a Parent property found by reflection on the editor
            // service's runtime type, so the dialog can be owned by the grid's parent window.
            PropertyGrid pg = (PropertyGrid)(svc.GetType().GetProperty("Parent").GetValue(svc, null));

            TextEditor te = new TextEditor(context.PropertyDescriptor.Name, (string)value, maxLen);

            if (te.ShowDialog(pg.Parent) == DialogResult.OK)
            {
                return te.TextVal;
            }
            // Any result other than OK returns the original value, so the property is left
            // unchanged.
            return value;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }

    class OptionContainer
    {
        /// <summary>
        /// Must be set before the grid asks for standard values; every OptionCoverter reads this
        /// same array.
        /// </summary>
        public static string[] items;

        public OptionContainer() { }
    }

    public class OptionCoverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Not exclusive, so the user may also type a value that is not in the list.
            return false;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new TypeConverter.StandardValuesCollection(OptionContainer.items);
        }
    }
}
