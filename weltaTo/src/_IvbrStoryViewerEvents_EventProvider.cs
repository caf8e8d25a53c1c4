/*
 * Connects COM connection-point events from a story viewer object to nine .NET events. The first
 * handler added for any of these events makes Init look up one connection point on the container.
 * Each subscription then gets its own sink helper, which is advised on that connection point and
 * kept in a shared list so it can be unadvised later. The connection point and the helper list are
 * created together and, when the last helper is removed, released and nulled together. Every add
 * and remove holds a monitor lock on the provider itself, so subscription changes from different
 * threads run one after another.
 */
namespace weltaTo
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class _IvbrStoryViewerEvents_EventProvider : _IvbrStoryViewerEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set by the constructor and used only by Init, which asks it for the event connection
        /// point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per active subscription, across all nine events. It is null before
        /// the first add and again after the last remove, which is why every remove accessor checks
        /// it for null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Shared by every event. A null value tells an add accessor to run Init first. Remove
        /// releases the COM reference and resets this field when the helper list empties.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Finds the connection point for one outgoing interface and starts a new, empty helper
        /// list. It is called only from the add accessors, while holding the lock, when
        /// m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pCP;
            // These 16 bytes are the interface identifier that FindConnectionPoint looks up; the
            // Guid constructor rejects an array of any other length.
            System.Guid g = new System.Guid(new byte[] {
                        243,
                        58,
                        41,
                        224,
                        63,
                        199,
                        243,
                        73,
                        171,
                        26,
                        103,
                        22,
                        34,
                        208,
                        161,
                        200});
            // A failing HRESULT from FindConnectionPoint surfaces as an exception.
            // m_ConnectionPoint then stays null, so the next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            this.m_ConnectionPoint = pCP;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Only stores the container, so no COM call happens until a handler is added. The cast
        /// throws if the object is not a connection-point container. A null container passes the
        /// cast and fails only when the first handler is added.
        /// </summary>
        public _IvbrStoryViewerEvents_EventProvider(object container) : 
                base()
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Hands teardown to Cleanup, then tells the garbage collector not to run a finalizer for
        /// this object.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adding a handler registers a new helper with the COM source. The helper carries only
        /// this event's delegate, so remove can find it later by that one field.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnClickMosObjectEventHandler OnClickMosObject { add
        {
            // Locking on this keeps Init, Advise and the list update of one add from interleaving
            // with another add or remove on any of the nine events.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Connection is set up lazily: the first subscription, or the first one after
                // everything was removed, runs Init.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Each call gets its own helper and its own Advise. Adding the same handler twice
                // gives two helpers and two cookies, and remove must then be called twice to clear
                // both.
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                // Advise returns a cookie that identifies this registration; Unadvise needs it
                // later. If Advise throws, the helper is never added to the list and the finally
                // block still releases the lock.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnClickMosObjectDelegate = value;
                // The helper joins the list only after its cookie is stored, so each listed helper
                // can be unadvised.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        // Removes at most one subscription: the first helper whose click-MOS-object delegate
        // equals value. Delegate equality compares target and method, so an equal delegate built
        // separately also matches.
        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Removing before any add, or after the last removal, finds a null list and does
                // nothing; a handler that was never added runs through the loop without effect.
                if ((this.m_aEventSinkHelpers != null))
                {
                    // Captures the count before any removal so the code below can tell whether
                    // this removal empties the list.
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnClickMosObjectDelegate != null) 
                                    && sinkHelper.m_OnClickMosObjectDelegate.Equals(value)))
                        {
                            // The helper leaves the list before Unadvise runs on its cookie.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Example: with two helpers, cnt is 2, so removing one keeps the
                            // connection point for the other. Removing that last one later sees
                            // cnt 1 and falls through to release.
                            if ((cnt > 1))
                            {
                                // Leaving the loop right after RemoveAt matters because later
                                // items have shifted down one index and cnt is stale. Going on
                                // would skip an item and read past the end.
                                break;
                            }
                            // Reached only when cnt was 1, so the list is now empty. The
                            // connection point's COM reference is released and both fields are
                            // nulled, so the next add runs Init again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// Uses the same connection point and helper list as the other eight events. Story-body and
        /// click-MOS-object handlers therefore count toward one shared total.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnClickStoryBodyEventHandler OnClickStoryBody { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // A new helper is created even if other events already have helpers. No existing
                // helper is reused for this event.
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only the story-body slot of this helper is filled; its other event delegates
                // stay unset here.
                helper.m_OnClickStoryBodyDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers created by this event's add have a story-body delegate set.
                        // A helper from another event is skipped even if it holds the same
                        // delegate object.
                        if (((sinkHelper.m_OnClickStoryBodyDelegate != null) 
                                    && sinkHelper.m_OnClickStoryBodyDelegate.Equals(value)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // cnt counts helpers for all events. A story-body removal releases the
                            // connection only if no other event's helper remains.
                            if ((cnt > 1))
                            {
                                break;
                            }
                            // Example: with one story-body handler and one timeline handler,
                            // removing the story-body one sees cnt 2 and keeps the connection;
                            // removing the timeline one afterwards sees cnt 1 and releases it.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// Subscribes a timeline handler the same way: lazy Init, a dedicated helper, Advise, then
        /// the list.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnClickTimelineEventHandler OnClickTimeline { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                // The cookie value comes from the connection point; the initial 0 is overwritten
                // once Advise succeeds.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The handler is stored on the helper after Advise returns.
                helper.m_OnClickTimelineDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The null check also covers removal after the last handler of any event released
                // the connection.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Matches on the timeline delegate only; the first equal one found is the
                        // only one removed.
                        if (((sinkHelper.m_OnClickTimelineDelegate != null) 
                                    && sinkHelper.m_OnClickTimelineDelegate.Equals(value)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Only the last remaining helper, whatever its event, triggers
                            // release.
                            if ((cnt > 1))
                            {
                                break;
                            }
                            // ReleaseComObject lowers this wrapper's reference count on the
                            // connection point. The field is nulled next so it is not used again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// Production-command subscriptions follow the same lock, Init and Advise steps as the
        /// other events.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnClickProductionCommandEventHandler OnClickProductionCommand { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                // Each added handler makes its own registration with the COM source.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnClickProductionCommandDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers from other events have a null production-command delegate and
                        // fail this test.
                        if (((sinkHelper.m_OnClickProductionCommandDelegate != null) 
                                    && sinkHelper.m_OnClickProductionCommandDelegate.Equals(value)))
                        {
                            // Removal order is RemoveAt, then Unadvise, then the possible release
                            // of the connection.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// Adds an XSLT handler under the shared lock, on the shared connection point.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnApplyXSLTEventHandler OnApplyXSLT { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Stored in the helper's XSLT slot; this is the field the remove accessor below
                // searches.
                helper.m_OnApplyXSLTDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // A handler never added here matches nothing, and the loop ends without
                        // changes.
                        if (((sinkHelper.m_OnApplyXSLTDelegate != null) 
                                    && sinkHelper.m_OnApplyXSLTDelegate.Equals(value)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt > 1))
                            {
                                break;
                            }
                            // With the last helper gone, releasing the connection lets a later add
                            // start over from Init.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// Read-rate-change handlers share the single connection point created by the first add of
        /// any event.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnReadRateChangeEventHandler OnReadRateChange { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The helper keeps this delegate together with its cookie, so removal can undo
                // this exact registration.
                helper.m_OnReadRateChangeDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The first helper with an equal read-rate delegate is the one unadvised.
                        if (((sinkHelper.m_OnReadRateChangeDelegate != null) 
                                    && sinkHelper.m_OnReadRateChangeDelegate.Equals(value)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt > 1))
                            {
                                break;
                            }
                            // Releases the connection only when this removal leaves no helpers for
                            // any event.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// Subscribes a handler for sequence-editor current-time requests with the same per-handler
        /// helper and Advise.
        /// </summary>
        public event _IvbrStoryViewerEvents_GetSequenceEditorCurrentTimeEventHandler GetSequenceEditorCurrentTime { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // This slot is set only on this helper; other helpers leave it null.
                helper.m_GetSequenceEditorCurrentTimeDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // An equal delegate is needed to remove the registration; passing a
                        // different instance that wraps a different target does not match.
                        if (((sinkHelper.m_GetSequenceEditorCurrentTimeDelegate != null) 
                                    && sinkHelper.m_GetSequenceEditorCurrentTimeDelegate.Equals(value)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt > 1))
                            {
                                break;
                            }
                            // Nulling both fields afterwards keeps m_ConnectionPoint null and the
                            // list null in step for the next add.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// Tab-switch handlers are added like every other event: lock, lazy Init, a new helper,
        /// Advise, then the list.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnTabSwitchEventHandler OnTabSwitch { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Duplicates are allowed: each add of the same tab-switch handler registers again.
                helper.m_OnTabSwitchDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only the first equal tab-switch delegate is removed per call, so
                        // duplicates need one remove each.
                        if (((sinkHelper.m_OnTabSwitchDelegate != null) 
                                    && sinkHelper.m_OnTabSwitchDelegate.Equals(value)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt > 1))
                            {
                                break;
                            }
                            // Example: a single tab-switch handler alone gives cnt 1, so removing
                            // it also releases the connection point.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        } }

        /// <summary>
        /// MOS-object-found handlers share the lock, the helper list and the connection point with
        /// the other eight events.
        /// </summary>
        public event _IvbrStoryViewerEvents_OnMosObjectFoundEventHandler OnMosObjectFound { add
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IvbrStoryViewerEvents_SinkHelper helper = new _IvbrStoryViewerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The helper's object-found slot is what the remove accessor compares against
                // value.
                helper.m_OnMosObjectFoundDelegate = value;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        remove
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    for (; (index < cnt); index = (index + 1))
                    {
                        _IvbrStoryViewerEvents_SinkHelper sinkHelper = ((_IvbrStoryViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers of other events are skipped because their object-found delegate
                        // is null.
                        if (((sinkHelper.m_OnMosObjectFoundDelegate != null) 
                                    && sinkHelper.m_OnMosObjectFoundDelegate.Equals(value)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Reached only on the matching helper; cnt tells whether others remain
                            // before the connection is released.
                            if ((cnt > 1))
                            {
                                break;
                            }
                            // Releasing here ends the last registration. A later add for any event
                            // must run Init and find the connection point again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                // The finally block releases the lock even if Unadvise or ReleaseComObject throws.
                System.Threading.Monitor.Exit(this);
            }
        } }
    }
}
