namespace ClipPlayerLibrary {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    
    
    /// <summary>
    ///_IClipPlayerEvents_EventProvider
    ///Event provider class for  events
    ///methods to subscribe and unsubscribe events on ClipPlayer
    ///</summary>
    internal sealed partial class _IClipPlayerEvents_EventProvider :
        _IClipPlayerEvents_Event, IDisposable {
        
        // cached connection point object
        private IConnectionPoint m_ConnectionPoint;
        
        // list of the event sink helpers advised on the connection point
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        // cached ConnectionPointContainer object. 
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        ///Initializes the EventProvider Object
        ///Queries for ConnectionPointContainer, __IClipPlayerEvents IID ConnectionPoint, 
        ///and most importantly creates a new delegate list
        ///</summary>
        private void Init() {
            // find the connection point
            IConnectionPoint tempConnectionPoint = null;
            // These 16 bytes form the events interface IID in Guid byte-array order. Changing any
            // byte makes the lookup ask for a different interface.
            Guid tempGuid = new Guid(new byte[16] {98, 34, 19, 214, 69, 190, 197, 73, 144, 233, 60, 178, 90, 95, 77, 34});
            // FindConnectionPoint throws a COMException if the container has no such connection
            // point. m_ConnectionPoint and the list then stay null, and the next add tries Init
            // again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);

            // All event types share this one connection point, so one release in any remove method
            // detaches every event type.
            m_ConnectionPoint = ((IConnectionPoint)(tempConnectionPoint));
            
            // initialize the a delegate list
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        ///Add Handler for PlaystateChanged
        ///Wraps ClipPlayer's add_PlaystateChanged method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_PlaystateChangedEventHandler PlaystateChanged { add {
            // Every add and remove method locks this same object. Sinks and the shared connection
            // point therefore change one caller at a time, across all event types.
            Monitor.Enter(this);
            try {
                // This is null both on first use and after the last handler was removed. Init then
                // finds the connection point again and starts an empty list.
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                // Each handler gets its own sink and its own advise cookie. Adding the same
                // handler twice makes two sinks, and each needs its own removal.
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                // The cookie is kept on the sink because Unadvise needs this exact value to detach
                // it.
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_PlaystateChangedDelegate = value;
                // The sink is listed only after Advise returns. If Init or Advise throws, nothing
                // is added and the list keeps its earlier contents.
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                // Exit runs in finally, so an exception from Init or Advise doesn't leave the lock
                // held.
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for PlaystateChanged
        ///Wraps ClipPlayer's remove_PlaystateChanged method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            Monitor.Enter(this);
            try {
                // This is null when no handler was ever added or the last one was removed.
                // Removing then does nothing, and so does removing a handler that was never added.
                if ((m_aEventSinkHelpers != null)) {
                    // The count is taken before removal. For example, with two sinks listed,
                    // removing one keeps the connection; with one listed, removing it releases the
                    // connection.
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        // Only sinks holding this event's delegate can match, because each add
                        // fills one delegate field on a fresh sink. Equals matches any delegate
                        // with the same target and method, not only the same instance.
                        if (((eventSink.m_PlaystateChangedDelegate != null) 
                                    && eventSink.m_PlaystateChangedDelegate.Equals(value))) {
                            // The sink leaves the list before Unadvise runs. If Unadvise throws,
                            // the sink is already gone from the list and the release below is
                            // skipped.
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // A count of one means this was the last sink. The connection point is
                            // released and both fields are set to null, so the next add calls Init
                            // again.
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed per call, so a handler added twice
                            // needs two calls. The break also stops the loop before it reads past
                            // the shortened list.
                            break;
                        }
                    }
                }
            } finally {
                // Exit runs in finally, so an exception from Unadvise or the release doesn't leave
                // the lock held.
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for MediaComplete
        ///Wraps ClipPlayer's add_MediaComplete method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_MediaCompleteEventHandler MediaComplete { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_MediaCompleteDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for MediaComplete
        ///Wraps ClipPlayer's remove_MediaComplete method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the MediaComplete delegate.
            // Removing the last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_MediaCompleteDelegate != null) 
                                    && eventSink.m_MediaCompleteDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for MouseButtonDown
        ///Wraps ClipPlayer's add_MouseButtonDown method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_MouseButtonDownEventHandler MouseButtonDown { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_MouseButtonDownDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for MouseButtonDown
        ///Wraps ClipPlayer's remove_MouseButtonDown method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the MouseButtonDown delegate.
            // Removing the last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_MouseButtonDownDelegate != null) 
                                    && eventSink.m_MouseButtonDownDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for MouseButtonUp
        ///Wraps ClipPlayer's add_MouseButtonUp method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_MouseButtonUpEventHandler MouseButtonUp { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_MouseButtonUpDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for MouseButtonUp
        ///Wraps ClipPlayer's remove_MouseButtonUp method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the MouseButtonUp delegate.
            // Removing the last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_MouseButtonUpDelegate != null) 
                                    && eventSink.m_MouseButtonUpDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for MouseMove
        ///Wraps ClipPlayer's add_MouseMove method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_MouseMoveEventHandler MouseMove { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_MouseMoveDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for MouseMove
        ///Wraps ClipPlayer's remove_MouseMove method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the MouseMove delegate. Removing
            // the last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_MouseMoveDelegate != null) 
                                    && eventSink.m_MouseMoveDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for Error
        ///Wraps ClipPlayer's add_Error method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_ErrorEventHandler Error { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_ErrorDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for Error
        ///Wraps ClipPlayer's remove_Error method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the Error delegate. Removing the
            // last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_ErrorDelegate != null) 
                                    && eventSink.m_ErrorDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for ReachedForwardBound
        ///Wraps ClipPlayer's add_ReachedForwardBound method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_ReachedForwardBoundEventHandler ReachedForwardBound { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_ReachedForwardBoundDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for ReachedForwardBound
        ///Wraps ClipPlayer's remove_ReachedForwardBound method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the ReachedForwardBound delegate.
            // Removing the last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_ReachedForwardBoundDelegate != null) 
                                    && eventSink.m_ReachedForwardBoundDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for ReachedReverseBound
        ///Wraps ClipPlayer's add_ReachedReverseBound method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_ReachedReverseBoundEventHandler ReachedReverseBound { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_ReachedReverseBoundDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for ReachedReverseBound
        ///Wraps ClipPlayer's remove_ReachedReverseBound method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the ReachedReverseBound delegate.
            // Removing the last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_ReachedReverseBoundDelegate != null) 
                                    && eventSink.m_ReachedReverseBoundDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///Add Handler for MediaDurationChanged
        ///Wraps ClipPlayer's add_MediaDurationChanged method.
        ///Adds an Event Handler Delegate to the delegate list.
        ///Advises the Connection Point on Event Change
        ///</summary>
        public event _IClipPlayerEvents_MediaDurationChangedEventHandler MediaDurationChanged { add {
            // Same steps as add_PlaystateChanged; only the delegate field set on the new sink
            // differs.
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IClipPlayerEvents_SinkHelper eventSinkHelper = new _IClipPlayerEvents_SinkHelper();
                int tempVal;
                m_ConnectionPoint.Advise(eventSinkHelper, out tempVal);
                eventSinkHelper.m_dwCookie = tempVal;
                eventSinkHelper.m_MediaDurationChangedDelegate = value;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove Handler for MediaDurationChanged
        ///Wraps ClipPlayer's remove_MediaDurationChanged method.
        ///Removes an Event Handler Delegate from the delegate list.
        ///Unadvises the Connection Point on Event Change
        ///</summary>
        remove {
            // Same steps as remove_PlaystateChanged, matching on the MediaDurationChanged
            // delegate. Removing the last sink of any event type releases the shared connection.
            Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int tempSinkCount = m_aEventSinkHelpers.Count;
                    for (int x = 0; (x < tempSinkCount); x = (x + 1)) {
                        _IClipPlayerEvents_SinkHelper eventSink = ((_IClipPlayerEvents_SinkHelper)(m_aEventSinkHelpers[x]));
                        if (((eventSink.m_MediaDurationChangedDelegate != null) 
                                    && eventSink.m_MediaDurationChangedDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            if ((tempSinkCount <= 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            } finally {
                Monitor.Exit(this);
            }
        } }
        
        /// <summary>
        ///_IClipPlayerEvents_EventProvider Constructor
        ///Initializes the ConnectionPointContainer Object
        ///</summary>
        public _IClipPlayerEvents_EventProvider(object pAxHost) {
            // The cast throws InvalidCastException when the object doesn't implement
            // IConnectionPointContainer. A null passes here and fails only inside Init on the
            // first add.
            m_ConnectionPointContainer = ((IConnectionPointContainer)(pAxHost));
        }
        
        /// <summary>
        ///Dispose
        ///Runs the finalization cleanup and suppresses later finalization
        ///</summary>
        public void Dispose() {
            // SuppressFinalize is reached only if the cleanup returns. If the cleanup throws,
            // finalization stays scheduled.
            this.Cleanup();
            GC.SuppressFinalize(this);
        }
    }
}
