using System;

namespace SelriRen
{
    public partial class ExtendedDataObject : System.Windows.Forms.DataObject, IDisposable
    {
        // The data object that the drag-image helper is given: this object itself, since the
        // stand-in helper works on a Windows Forms data object and needs no native wrapper.
        private System.Windows.Forms.IDataObject m_pDataObject;

        public ExtendedDataObject()
        {
            m_pDataObject = this;
        }

        // Class derives from the DataObject class
        // DataObject class implements IDataObject
        // This clas wraps a CDataObject around the object after passing the calls back to the base class
        // to let the object do what it would normally do if this wrapper wasn't here.

        // IMPORTANT: This class requires the use of PInvoke outside of the .Net environment.
        // YOU MUST BE SURE that you call Dispose() properly.  Consider using the
        // using construct.

        public void SetData(string format, bool autoConvert, Object data)
        {
            base.SetData(format, autoConvert, data);
            // The base class stores the data first; the format name is then cached for native
            // shell drag and drop.
            CacheData(format);
        }

        public void SetData(Type format, Object data)
        {
            base.SetData(format, data);
            // The cached format name is the type's full name, taken from ToString.
            CacheData(format.ToString());
        }

        public void SetData(string format, Object data)
        {
            base.SetData(format, data);
            CacheData(format);
        }

        public void SetData(Object data)
        {
            base.SetData(data);
            // GetType throws on null, so data must not be null.
            CacheData(data.GetType().ToString());
        }

        public System.Windows.Forms.IDataObject GetDataObject()
        {
            return m_pDataObject;
        }

        private void CacheData(string format)
        {
            // The native wrapper copied each format for the shell; the helper reads the data
            // object itself, which already holds every format, so there is nothing to copy.
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // unmanaged
                unsafe
                {
                    // The null check makes a second Dispose do nothing, so the pointer is released
                    // once and then cleared.
                    if (null != m_pDataObject)
                    {
                        m_pDataObject = null;
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
