/*
 * Bridges five COM callbacks (OnAbort, OnError, OnTimer, OnDone and OnEditor) to .NET events. The
 * provider wraps the source object's IConnectionPointContainer. It keeps one connection point and
 * one list of sink helpers shared by all five events. Every handler added to any event gets a
 * fresh sink helper, advised as its own connection, that holds only that delegate and drops the
 * other four callbacks. Removing the last helper in the list, whichever event it belongs to,
 * unadvises it, releases the connection point and clears the list, and the next add calls Init
 * again. Every add and remove locks on the provider instance.
 */
namespace WTDNCLib {
    
    
    /// <summary>
    ///   <para>Event interface Event.</para>
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public sealed class _IWTDNCEvents_SinkHelper : WTDNCLib._IWTDNCEvents {
        
        /// <summary>
        /// The provider sets exactly one of the five delegate fields on each helper it creates. The
        /// other four keep the null the constructor gives them.
        /// </summary>
        public WTDNCLib._IWTDNCEvents_OnAbortEventHandler m_OnAbortDelegate;
        
        public WTDNCLib._IWTDNCEvents_OnErrorEventHandler m_OnErrorDelegate;
        
        public WTDNCLib._IWTDNCEvents_OnTimerEventHandler m_OnTimerDelegate;
        
        public WTDNCLib._IWTDNCEvents_OnDoneEventHandler m_OnDoneDelegate;
        
        public WTDNCLib._IWTDNCEvents_OnEditorEventHandler m_OnEditorDelegate;
        
        /// <summary>
        /// Cookie from Advise. Remove hands it to Unadvise so that only this helper's connection is
        /// dropped.
        /// </summary>
        public int m_dwCookie;
        
        public void OnAbort(int cookie) {
            // A helper created for another event has a null OnAbort delegate, so the call is
            // dropped here without error.
            if ((this.m_OnAbortDelegate != null)) {
                this.m_OnAbortDelegate(cookie);
            }
        }
        
        public void OnError(int cookie, int MessageCode, string MessageText) {
            // Same null check as the other callbacks. MessageCode and MessageText reach the
            // handler exactly as received.
            if ((this.m_OnErrorDelegate != null)) {
                this.m_OnErrorDelegate(cookie, MessageCode, MessageText);
            }
        }
        
        public void OnTimer(int cookie, int min, int sec) {
            // The cookie, min and sec are passed on unchanged. This helper does no timing of its
            // own.
            if ((this.m_OnTimerDelegate != null)) {
                this.m_OnTimerDelegate(cookie, min, sec);
            }
        }
        
        public void OnDone(int cookie, short NcRet, object File) {
            // NcRet and File are forwarded as received. File stays typed as object, so the handler
            // must cast it itself.
            if ((this.m_OnDoneDelegate != null)) {
                this.m_OnDoneDelegate(cookie, NcRet, File);
            }
        }
        
        public void OnEditor(int cookie, short Msg, object pVal) {
            // Msg and pVal are forwarded unchanged. As with the other callbacks, a helper built
            // for a different event ignores this one.
            if ((this.m_OnEditorDelegate != null)) {
                this.m_OnEditorDelegate(cookie, Msg, pVal);
            }
        }
        
        internal _IWTDNCEvents_SinkHelper() {
            // Starts with cookie 0 and no delegates. The add accessor fills in the real cookie and
            // one delegate right after Advise.
            this.m_dwCookie = 0;
            this.m_OnAbortDelegate = null;
            this.m_OnErrorDelegate = null;
            this.m_OnTimerDelegate = null;
            this.m_OnDoneDelegate = null;
            this.m_OnEditorDelegate = null;
        }
    }
    
    /// <summary>
    ///   <para>Event interface Event.</para>
    /// </summary>
    internal sealed partial class _IWTDNCEvents_EventProvider : WTDNCLib._IWTDNCEvents_Event, System.IDisposable {
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Interface ID of the outgoing event interface that the container is asked for.
            System.Guid guid = new System.Guid(new byte[] {
                        170,
                        56,
                        242,
                        174,
                        37,
                        142,
                        41,
                        76,
                        139,
                        102,
                        150,
                        28,
                        252,
                        202,
                        78,
                        119});
            // If the container has no connection point for this ID, the call fails before either
            // field is assigned, so the next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            // Created together with the connection point. Remove nulls both together, so they are
            // never out of step between calls.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// The five events share one pattern. They differ only in which delegate field of the
        /// helper is set on add and compared on remove.
        /// </summary>
        public event WTDNCLib._IWTDNCEvents_OnAbortEventHandler OnAbort {
            add {
                bool lockTaken = false;
                try {
                    // Monitor.Enter with lockTaken ensures the finally block calls Exit only when
                    // the lock was really acquired.
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    // The check is shared by all five events, so whichever add runs first calls
                    // Init.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    WTDNCLib._IWTDNCEvents_SinkHelper helper = new WTDNCLib._IWTDNCEvents_SinkHelper();
                    int lCookie = 0;
                    // Every handler gets its own Advise call and cookie. Three handlers across any
                    // mix of events make three separate connections on one connection point.
                    this.m_ConnectionPoint.Advise(helper, out lCookie);
                    helper.m_dwCookie = lCookie;
                    helper.m_OnAbortDelegate = value;
                    // The helper joins the single list that all five remove accessors search.
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    // A null list means no handler is registered for any event, so removing does
                    // nothing.
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                WTDNCLib._IWTDNCEvents_SinkHelper helper = ((WTDNCLib._IWTDNCEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // Only helpers whose OnAbort field equals value match. Helpers for
                                // other events have null there and are skipped.
                                if ((((helper.m_OnAbortDelegate != null) 
                                            && helper.m_OnAbortDelegate.Equals(value)) 
                                            == true)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // cnt counts helpers of every event. With one OnAbort and one
                                    // OnDone helper, removing OnAbort sees cnt 2 and keeps the
                                    // connection. Removing OnDone afterwards sees cnt 1 and
                                    // releases it.
                                    if ((1 < cnt)) {
                                        break;
                                    }
                                    // Drops this wrapper's reference to the connection point. The
                                    // fields are cleared so that any event's next add re-runs
                                    // Init.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }
        
        /// <summary>
        /// Uses the same connection point and list as the other events. A new helper is advised
        /// even when the same delegate was already added.
        /// </summary>
        public event WTDNCLib._IWTDNCEvents_OnErrorEventHandler OnError {
            add {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    // An OnError handler added first triggers Init just as OnAbort would.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    WTDNCLib._IWTDNCEvents_SinkHelper helper = new WTDNCLib._IWTDNCEvents_SinkHelper();
                    int lCookie = 0;
                    // If Advise throws, the helper never enters the list, and the finally block
                    // still releases the lock.
                    this.m_ConnectionPoint.Advise(helper, out lCookie);
                    helper.m_dwCookie = lCookie;
                    // Only the error delegate is set, so this helper ignores OnAbort, OnTimer,
                    // OnDone and OnEditor callbacks.
                    helper.m_OnErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                WTDNCLib._IWTDNCEvents_SinkHelper helper = ((WTDNCLib._IWTDNCEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // The scan runs from index 0 and stops at the first match. If
                                // nothing matches, it runs to cnt and leaves everything unchanged.
                                if ((((helper.m_OnErrorDelegate != null) 
                                            && helper.m_OnErrorDelegate.Equals(value)) 
                                            == true)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Removing one error handler while any other helper of any
                                    // event remains keeps the connection point open.
                                    if ((1 < cnt)) {
                                        break;
                                    }
                                    // Reached only when the matched helper was the sole entry. The
                                    // connection point is released and both fields are reset.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }
        
        /// <summary>
        /// OnTimer handlers receive cookie, min and sec exactly as the helper gets them from the
        /// source.
        /// </summary>
        public event WTDNCLib._IWTDNCEvents_OnTimerEventHandler OnTimer {
            add {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    // The connection point may have been released by an earlier remove on any
                    // event, in which case it is set up again here.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    WTDNCLib._IWTDNCEvents_SinkHelper helper = new WTDNCLib._IWTDNCEvents_SinkHelper();
                    int lCookie = 0;
                    // Each timer handler adds one more connection and cookie, even for a delegate
                    // already subscribed.
                    this.m_ConnectionPoint.Advise(helper, out lCookie);
                    helper.m_dwCookie = lCookie;
                    // Only the timer delegate is set on this helper.
                    helper.m_OnTimerDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                WTDNCLib._IWTDNCEvents_SinkHelper helper = ((WTDNCLib._IWTDNCEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // A null value never matches, because Equals(null) is false on the
                                // helper's delegate.
                                if ((((helper.m_OnTimerDelegate != null) 
                                            && helper.m_OnTimerDelegate.Equals(value)) 
                                            == true)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // With three helpers, removing the middle one sees cnt 3,
                                    // removes index 1 and stops. The other two stay advised.
                                    if ((1 < cnt)) {
                                        break;
                                    }
                                    // Runs only when this timer helper was the last one of any
                                    // kind in the list.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }
        
        /// <summary>
        /// OnDone handlers receive cookie, NcRet and File, all forwarded by their own sink helper.
        /// </summary>
        public event WTDNCLib._IWTDNCEvents_OnDoneEventHandler OnDone {
            add {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    // Lazy setup shared with the other four events.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    WTDNCLib._IWTDNCEvents_SinkHelper helper = new WTDNCLib._IWTDNCEvents_SinkHelper();
                    int lCookie = 0;
                    // Advise hands back a new cookie, which is stored on the helper so remove can
                    // later unadvise this exact connection.
                    this.m_ConnectionPoint.Advise(helper, out lCookie);
                    helper.m_dwCookie = lCookie;
                    // Only the done delegate is set, so this helper ignores the other four
                    // callbacks.
                    helper.m_OnDoneDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                WTDNCLib._IWTDNCEvents_SinkHelper helper = ((WTDNCLib._IWTDNCEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // Matching compares only the OnDone field. A handler added twice
                                // leaves one helper after a single remove.
                                if ((((helper.m_OnDoneDelegate != null) 
                                            && helper.m_OnDoneDelegate.Equals(value)) 
                                            == true)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // When other helpers remain, the loop stops after this one
                                    // removal and the connection stays open.
                                    if ((1 < cnt)) {
                                        break;
                                    }
                                    // Clears the shared state, so OnAbort, OnError, OnTimer and
                                    // OnEditor adds all start over with Init.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }
        
        /// <summary>
        /// OnEditor handlers receive cookie, Msg and pVal through their own sink helper, like the
        /// other four events.
        /// </summary>
        public event WTDNCLib._IWTDNCEvents_OnEditorEventHandler OnEditor {
            add {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    // Lazy setup, the same as in every other add accessor.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    WTDNCLib._IWTDNCEvents_SinkHelper helper = new WTDNCLib._IWTDNCEvents_SinkHelper();
                    int lCookie = 0;
                    // A separate connection is made for each editor handler.
                    this.m_ConnectionPoint.Advise(helper, out lCookie);
                    helper.m_dwCookie = lCookie;
                    // Only the editor delegate is set on this helper.
                    helper.m_OnEditorDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                WTDNCLib._IWTDNCEvents_SinkHelper helper = ((WTDNCLib._IWTDNCEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // Only helpers holding an equal OnEditor delegate are candidates
                                // for removal.
                                if ((((helper.m_OnEditorDelegate != null) 
                                            && helper.m_OnEditorDelegate.Equals(value)) 
                                            == true)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // Any remaining helper of any event keeps the connection open
                                    // after this one is removed.
                                    if ((1 < cnt)) {
                                        break;
                                    }
                                    // Reached only for the last helper of any kind. The connection
                                    // point is released and the list dropped.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if pUnk lacks IConnectionPointContainer. No
        /// connection point is looked up until the first add.
        /// </summary>
        public _IWTDNCEvents_EventProvider(object pUnk) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pUnk));
        }
        
        public void Dispose() {
            // Only suppresses finalization. Advised helpers and the connection point stay until
            // their handlers are removed.
            System.GC.SuppressFinalize(this);
        }
    }
}
