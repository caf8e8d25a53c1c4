/*
 * Finalizer-side cleanup of the clip player's event provider. While holding a lock on the provider
 * object, it unadvises each listed sink helper by its cookie and then releases the connection
 * point.
 */
namespace ClipPlayerLibrary {
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    
    internal sealed partial class _IClipPlayerEvents_EventProvider {
        
        /// <summary>
        ///Finalizer: the cleanup that Dispose runs
        ///</summary>
        ~_IClipPlayerEvents_EventProvider() {
            Cleanup();
        }
        
        /// <summary>
        ///Unadvises every sink helper still listed and releases the connection point
        ///</summary>
        private void Cleanup() {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    // The count is read once, before the loop starts.
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        // Each sink helper is unadvised with the cookie it stores in m_dwCookie.
                        m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    // Setting both fields to null makes a second Cleanup call find
                    // m_ConnectionPoint null and do nothing.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            } catch (Exception) {
            } finally {
                Monitor.Exit(this);
            }
        }
    }
}
