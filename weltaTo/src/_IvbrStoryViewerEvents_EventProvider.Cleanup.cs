/*
 * Tears down the COM event connection: the finalizer calls Cleanup, which, under a lock on the
 * instance, unadvises each sink helper by its cookie, releases the connection point and nulls both
 * fields.
 */
namespace weltaTo
{
    using System;
    using System.Runtime.InteropServices;
    
    
    internal sealed partial class _IvbrStoryViewerEvents_EventProvider
    {
        
        /// <summary>
        /// Finalizer: the cleanup that Dispose runs.
        /// </summary>
        ~_IvbrStoryViewerEvents_EventProvider()
        {
            this.Cleanup();
        }

        /// <summary>
        /// Unadvises every helper still listed and releases the connection point.
        /// </summary>
        private void Cleanup()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means cleanup already ran or nothing was connected, so a
                // second call does nothing.
                if ((this.m_ConnectionPoint != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    // Clearing both fields makes any later Cleanup skip the unadvise loop.
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Runs even when Unadvise throws, so the lock is always released; the catch above
                // swallows the exception.
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
