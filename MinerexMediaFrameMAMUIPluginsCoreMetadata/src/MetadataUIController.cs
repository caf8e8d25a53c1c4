/*
 * Keeps the set of metadata objects shown on a view and adds undo and redo on top of UndoBuffer.
 * An edit flows through UpdateMetadata: the object's control is compared with the cache, the old
 * memento is captured, the control value is copied to the cache and sent to the service, and the
 * before and after mementos are recorded. AttemptUndo and AttemptRedo route a memento back to the
 * object with the same Identity, refresh its control and send the value to the service. The undo
 * and redo buttons are enabled from CanUndo and CanRedo after each recorded or replayed step.
 */
using System;
using System.Collections.Generic;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.Metadata;

using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    class MetadataUIController : UndoBuffer
    {
        Control m_UndoButton;
        Control m_RedoButton;
        /// <summary>
        /// AddMetadataObject keeps at most one object per Identity, and mementos are routed by that
        /// identity.
        /// </summary>
        List<MetadataObject> m_MetadataObjects;

#region Constructors
        public MetadataUIController(Control undoButton, Control redoButton)
        {
            m_UndoButton = undoButton;
            m_RedoButton = redoButton;
            m_UndoButton.Enabled = false;
            m_RedoButton.Enabled = false;
            m_MetadataObjects = new List<MetadataObject>();
        }
#endregion
        
        /// <summary>
        /// ToArray returns a new array, so callers can loop over it even if the list itself
        /// changes.
        /// </summary>
        public MetadataObject[] MetadataObjects { get { return m_MetadataObjects.ToArray(); } }

        public bool ContainsObject(MetadataObject o)
        {
            return m_MetadataObjects.Contains(o);
        }

#region Metadata Operations
        public void UpdateAllControlsFromCache()
        {
            UpdateAllControlsFromCache(false);
        }

        public void UpdateAllControlsFromCache(bool dontUpdateFocused)
        {
            foreach (MetadataObject mo in m_MetadataObjects)
            {
                mo.UpdateDisplayControlFromCache(dontUpdateFocused);
            }
        }

        public void ClearAllControls()
        {
            foreach (MetadataObject mo in m_MetadataObjects)
            {
                mo.ClearDisplayControl();
            }

            Flush();
            m_UndoButton.Enabled = false;
            m_RedoButton.Enabled = false;
        }

        /// <summary>
        /// Only repoints each object to the new entry; controls keep showing the old values until
        /// UpdateAllControlsFromCache is called.
        /// </summary>
        public void UpdateMetadataEntry(MetadataEntry me)
        {
            foreach (MetadataObject mo in m_MetadataObjects)
            {
                mo.MetadataEntry = me;
            }
        }
#endregion

#region Metadata Object Lifecycle
        public void AddMetadataObject(MetadataObject mo)
        {
            // this'll ensure that the right metadata is in the right controls, 
            //  not randomly scattered between them
            foreach (MetadataObject metaObj in m_MetadataObjects)
            {
                // Identities are compared with ==, which is ordinal value equality. For example,
                // adding a second object with identity "Title" removes the first, so a memento for
                // "Title" reaches only the new one.
                if (metaObj.Identity == mo.Identity)
                {
                    RemoveMetadataObject(metaObj);
                    // The break right after the removal is required, because continuing a foreach
                    // over a List after Remove throws InvalidOperationException.
                    break;
                }
            }
            m_MetadataObjects.Add(mo);
        }

        public void RemoveMetadataObject(MetadataObject mo)
        {
            m_MetadataObjects.Remove(mo);
        }

        public void RemoveAllMetadataObjects()
        {
            m_MetadataObjects.Clear();
        }

        public MetadataObject GetMetadataObject(string identity)
        {
            MetadataObject retVal = null;
            foreach (MetadataObject mdo in m_MetadataObjects)
            {
                // Returns null when no object matches. String CompareTo is culture-sensitive,
                // unlike the == used in AddMetadataObject.
                if (identity.CompareTo(mdo.Identity) == 0)
                {
                    retVal = mdo;
                    break;
                }
            }
            return retVal;
        }
#endregion



#region Undo/Redo
        void UpdateUndoRedoButtons()
        {
            m_UndoButton.Enabled = CanUndo;
            m_RedoButton.Enabled = CanRedo;
        }

        /// <summary>
        /// Adds an undo variable and discards the redo buffer
        /// </summary>
        /// <param name="undoMem">Memento representing a deep copy of this object</param>
        public override void Do(IMemento undoMem, IMemento redoMem)
        {
            base.Do(undoMem, redoMem);
            UpdateUndoRedoButtons();
        }

        public override IMemento Undo()
        {
            return base.Undo();
        }

        public void AttemptRedo()
        {
            if (this.CanRedo)
            {
                IMemento mem = this.Redo();

                foreach (MetadataObject metaObj in m_MetadataObjects)
                {
                    if (mem.Identity == metaObj.Identity)
                    {
                        // Setting Memento writes only the cache. The control is then refreshed
                        // with dontUpdateFocused false, so the value shows even in a focused
                        // control, and Serialize pushes it to the service. A Serialize failure is
                        // reported, but the cache and control keep the replayed value.
                        metaObj.Memento = mem;
                        metaObj.UpdateDisplayControlFromCache(false);
                        try
                        {
                            metaObj.Serialize();
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                                String.Format(Properties.Resources.Error_Updating, metaObj.Identity),
                                ex, Properties.Resources.Error_Updating_Title,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        this.UpdateUndoRedoButtons();
                    }
                }
            }
        }

        public void AttemptUndo()
        {
            if (this.CanUndo)
            {
                // Peeks first, so the memento stays on the undo stack unless an object with its
                // Identity is registered; only then is it popped by Undo.
                IMemento mem = this.PeekAtUndoMemento();
                foreach (MetadataObject metaObj in m_MetadataObjects)
                {
                    if (mem.Identity == metaObj.Identity)
                    {
                        mem = this.Undo();
                        metaObj.Memento = mem;
                        metaObj.UpdateDisplayControlFromCache(false);
                        try
                        {
                            metaObj.Serialize();
                        }
                        catch (Exception ex)
                        {
                            MessageBoxEx.Show(Globals.GetTopLevelWindow(),
                                String.Format(Properties.Resources.Error_Updating, metaObj.Identity),
                                ex, Properties.Resources.Error_Updating_Title,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        this.UpdateUndoRedoButtons();
                    }
                }
            }
        }
#endregion

#region Updates

        /// <summary>
        /// Returns true only when the control differed from the cache and the new value was stored,
        /// sent and recorded. It returns false when nothing changed or the update failed, and
        /// throws if the object is not registered with this controller.
        /// </summary>
        public bool UpdateMetadata(MetadataObject metadataObject)
        {
            bool bWasException = false;
            bool bDataModified = false;

            foreach (MetadataObject mdo in this.MetadataObjects)
            {
                if (mdo == metadataObject)
                {
                    bDataModified = true;
                    break;
                }
            }

            if (!bDataModified)
            {
                throw new Exception("Internal Error:  MetadataUIController.UpdateMetadata() was passed an unknown metadata object.");
            }
            else
            {
                IMemento undo;

                if (metadataObject.IsDisplayControlDataModified())
                {
                    // Taken before the cache is overwritten, so it holds the old value. For
                    // example, with cache "A" and control "B", undo holds "A", the cache and
                    // service get "B", and Do records the pair "A" and "B".
                    undo = metadataObject.Memento;
                    try
                    {
                        metadataObject.UpdateCacheFromDisplayControl();

                        metadataObject.Serialize();

                        // Recorded only after Serialize succeeds, so a failed service update
                        // leaves no undo entry.
                        Do(undo, metadataObject.Memento);

                        bWasException = true;
                    }
                    // either the Do fails because of something unkown to me, or one of the updates
                    // fails - either is bad and need to let the user know
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(Globals.GetTopLevelWindow(), String.Format(Properties.Resources.Error_Updating, metadataObject.Identity),
                            ex, Properties.Resources.Error_Updating_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // revert to the previous value
                        metadataObject.Memento = undo;
                    }
                }
            }
            return bWasException;
        }
#endregion
    }
}
