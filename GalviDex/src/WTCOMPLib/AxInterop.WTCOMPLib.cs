/*
 * Bridges the progressInfo callback of a COM connection point to a .NET event. The provider wraps
 * the source object's IConnectionPointContainer. The first subscription looks up the connection
 * point and starts a list of sink helpers. Each added handler gets its own sink helper, advised
 * separately, which forwards progressInfo to that one delegate. Removing the last helper unadvises
 * it, releases the connection point and clears the list, so a later add runs Init again. Add and
 * remove both lock on the provider instance.
 */
namespace WTCOMPLib {
    
    
    /// <summary>
    ///   <para>Event interface Event.</para>
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public sealed class _IWTCompEvents_SinkHelper : WTCOMPLib._IWTCompEvents {
        
        public WTCOMPLib._IWTCompEvents_progressInfoEventHandler m_progressInfoDelegate;
        
        /// <summary>
        /// Cookie returned by Advise. Remove passes it to Unadvise to detach exactly this sink.
        /// </summary>
        public int m_dwCookie;
        
        public void progressInfo(int WTType, int cpu, int cookie) {
            // A sink whose delegate is null ignores the callback instead of throwing.
            if ((this.m_progressInfoDelegate != null)) {
                this.m_progressInfoDelegate(WTType, cpu, cookie);
            }
        }
        
        internal _IWTCompEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_progressInfoDelegate = null;
        }
    }
    
    /// <summary>
    ///   <para>Event interface Event.</para>
    /// </summary>
    internal sealed partial class _IWTCompEvents_EventProvider : WTCOMPLib._IWTCompEvents_Event, System.IDisposable {
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Interface ID of the outgoing event interface that the container is asked for.
            System.Guid guid = new System.Guid(new byte[] {
                        52,
                        77,
                        225,
                        74,
                        14,
                        207,
                        211,
                        17,
                        136,
                        165,
                        194,
                        255,
                        131,
                        0,
                        0,
                        0});
            // If the container has no connection point for this ID, the call fails before either
            // field is assigned, and the next add tries again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            // The list is created together with the connection point, and remove clears both
            // together, so between calls they are either both null or both set.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public event WTCOMPLib._IWTCompEvents_progressInfoEventHandler progressInfo {
            add {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref lockTaken);
                    // Init runs on the first add and again after the last handler has been
                    // removed.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    WTCOMPLib._IWTCompEvents_SinkHelper helper = new WTCOMPLib._IWTCompEvents_SinkHelper();
                    int lCookie = 0;
                    // Advise runs before the helper is added to the list. If it throws, nothing is
                    // recorded and the finally block still releases the lock.
                    this.m_ConnectionPoint.Advise(helper, out lCookie);
                    helper.m_dwCookie = lCookie;
                    helper.m_progressInfoDelegate = value;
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
                    // Before any add, or after the last remove, the list is null and removing does
                    // nothing.
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                WTCOMPLib._IWTCompEvents_SinkHelper helper = ((WTCOMPLib._IWTCompEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // Delegate equality matches the same method on the same target.
                                // Only the first matching helper is removed, so a handler added
                                // twice needs two removes. A null value matches nothing.
                                if ((((helper.m_progressInfoDelegate != null) 
                                            && helper.m_progressInfoDelegate.Equals(value)) 
                                            == true)) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // cnt is the count before removal. With 2 helpers, removing
                                    // one sees cnt 2 and keeps the connection open. Removing the
                                    // remaining one then sees cnt 1 and tears the connection down.
                                    if ((1 < cnt)) {
                                        break;
                                    }
                                    // Drops this wrapper's reference to the connection point. The
                                    // fields are nulled so the next add knows to call Init.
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
        
        public _IWTCompEvents_EventProvider(object pUnk) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pUnk));
        }
        
        public void Dispose() {
            // Only suppresses finalization. Advised sinks and the connection point stay in place
            // until their handlers are removed.
            System.GC.SuppressFinalize(this);
        }
    }
}
