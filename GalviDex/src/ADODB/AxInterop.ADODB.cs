/*
 * Wraps the Properties and Errors collections, and their items, in COM-visible classes that
 * forward every member to the wrapped object. Indexers and enumerators never return an inner item
 * directly. Each access builds a fresh InternalProperty or InternalError and points its
 * back-reference at the wrapping collection. A custom marshaler turns an incoming Errors interface
 * pointer into an InternalErrors and unwraps it back to an IUnknown pointer on the way out. Its
 * cleanup releases that pointer. The only state is the wrapped object; no wrapper caches anything.
 */
namespace ADODB {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// An internal class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class InternalProperties : Properties, _Collection, IEnumerable {
        /// <summary>
        /// The collection every member forwards to. It is set only by the constructor, so a null
        /// argument shows up later as a NullReferenceException on first use.
        /// </summary>
        private Properties m_props = null;

        internal InternalProperties(Properties fields) {
            m_props = fields;
        }

        internal IntPtr GetProperties() {
            // Marshal.GetIUnknownForObject adds a reference to the returned pointer. The caller
            // therefore owns one reference and must release it once.
            IntPtr ret = Marshal.GetIUnknownForObject(m_props);
            return ret;
        }

        // ADODB.Properties properties
        public int Count {
            get {
                int ret = m_props.Count;
                return ret;
            }
        }

        // IEnumerable method implementations
        public IEnumerator GetEnumerator() {
            // The inner enumerator is wrapped so that Current hands out InternalProperty wrappers
            // instead of raw items. MoveNext and Reset pass straight through.
            IEnumerator ret = new PropertyEnumerator(m_props.GetEnumerator(), this);
            return ret;
        }

        // ADODB.Properties methods
        public void Refresh() {
            m_props.Refresh();
        }

        public Property this[object index] {
            get {
                // A new wrapper is built on every read. Two reads of the same index therefore give
                // distinct objects that are unequal by reference but share one underlying
                // Property.
                InternalProperty _InternalProperty = new InternalProperty(m_props[index]);
                // The back-reference points at this wrapper rather than the inner collection, the
                // same as the enumerator sets for items it yields.
                _InternalProperty.m_props = this;
                Property ret = _InternalProperty;
                return ret;
            }
        }
    }

    /// <summary>
    /// An internal class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Value")]
    [ComVisible(true)]
    public class InternalProperty : Property {
        internal InternalProperties m_props;
        /// <summary>
        /// The wrapped item. All four properties read it on each call, and the Attributes and Value
        /// setters write straight through to it.
        /// </summary>
        internal Property m_prop;

        internal InternalProperty(Property field) {
            m_prop = field;
        }

        // ADODB.Property properties
        public int Attributes {
            get {
                int ret = m_prop.Attributes;
                return ret;
            }
            set {
                m_prop.Attributes = value;
            }
        }

        public string Name {
            get {
                string ret = m_prop.Name;
                return ret;
            }
        }

        public DataTypeEnum Type {
            get {
                DataTypeEnum ret = m_prop.Type;
                return ret;
            }
        }

        public object Value {
            get {
                object ret = m_prop.Value;
                return ret;
            }
            set {
                m_prop.Value = value;
            }
        }
    }

    /// <summary>
    /// An internal class.
    /// </summary>
    internal class PropertyEnumerator : IEnumerator {
        private InternalProperties m_props = null;
        private IEnumerator m_list = null;
        public PropertyEnumerator(IEnumerator list, InternalProperties props) {
            m_list = list;
            m_props = props;
        }
        public bool MoveNext() {
            bool ret = m_list.MoveNext();
            return ret;
        }
        public void Reset() {
            m_list.Reset();
        }
        public object Current {
            get {
                // Each read of Current builds another wrapper. The cast throws
                // InvalidCastException if the inner enumerator yields something that is not a
                // Property.
                InternalProperty _InternalProperty = new InternalProperty((Property)m_list.Current);
                _InternalProperty.m_props = m_props;
                object ret = _InternalProperty;
                return ret;
            }
        }
    }

    /// <summary>
    /// An internal class.
    /// </summary>
    internal class ErrorsToInternalErrorsMarshaler : ICustomMarshaler {
        /// <summary>
        /// Shared instance handed out by GetInstance. It stays null until the first call.
        /// </summary>
        private static ErrorsToInternalErrorsMarshaler m_me = null;

        public object MarshalNativeToManaged(IntPtr pNativeData) {
            // A zero pointer is rejected before GetObjectForIUnknown runs, so this path never
            // produces a wrapper around a null collection.
            if (pNativeData == IntPtr.Zero)
                throw new ArgumentNullException(GetType().FullName + " .MarshalNativeToManaged(IntPtr pNativeData)");
            // The runtime wrapper for the pointer is cast to Errors, which throws
            // InvalidCastException if the object lacks that interface, and is then wrapped.
            object ret = new InternalErrors((Errors)Marshal.GetObjectForIUnknown(pNativeData));
            return ret;
        }

        public IntPtr MarshalManagedToNative(object ManagedObj) {
            if (ManagedObj == null)
                throw new ArgumentNullException(GetType().FullName + " .MarshalManagedToNative(IntPtr pNativeData)");
            // The object must be an InternalErrors, or the cast throws. The pointer returned by
            // GetErrors carries an added reference, which CleanUpNativeData later releases.
            IntPtr ret = ((InternalErrors)ManagedObj).GetErrors();
            return ret;
        }

        public void CleanUpNativeData(IntPtr pNativeData) {
            // Balances the reference added when the pointer was produced, either by GetErrors or
            // by the caller on the native side.
            Marshal.Release(pNativeData);
        }

        /// <summary>
        /// The managed wrapper owns no native memory, so there is nothing to free here.
        /// </summary>
        public void CleanUpManagedData(object o) {
        }

        public int GetNativeDataSize() {
            // -1 marks the data as something other than a fixed-size value type, so no size is
            // used for copying.
            int ret = -1;
            return ret;
        }

        public static ICustomMarshaler GetInstance(string cookie) {
            // The instance is created on the first call and reused afterwards. The cookie is
            // ignored, so every marshaling site shares one object.
            if (m_me == null)
                m_me = new ErrorsToInternalErrorsMarshaler();
            ICustomMarshaler ret = m_me;
            return ret;
        }
    }

    /// <summary>
    /// An internal class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class InternalErrors : Errors, _Collection, IEnumerable {
        /// <summary>
        /// The wrapped Errors collection. Count, the indexer, the enumerator, Clear and Refresh all
        /// act on it directly.
        /// </summary>
        private Errors m_Errors = null;

        internal InternalErrors(Errors errors) {
            m_Errors = errors;
        }

        internal IntPtr GetErrors() {
            IntPtr ret = Marshal.GetIUnknownForObject(m_Errors);
            return ret;
        }

        // ADODB.Errors properties
        public int Count {
            get {
                int ret = m_Errors.Count;
                return ret;
            }
        }

        // IEnumerable method implementations
        public IEnumerator GetEnumerator() {
            // Yields InternalError wrappers built from the inner enumerator's items, with their
            // back-reference set to this collection.
            IEnumerator ret = new ErrorEnumerator(m_Errors.GetEnumerator(), this);
            return ret;
        }

        public Error this[object index] {
            get {
                // As with properties, every read makes a new InternalError around the item
                // returned for that index.
                InternalError _InternalError = new InternalError(m_Errors[index]);
                _InternalError.m_Errors = this;
                Error ret = _InternalError;
                return ret;
            }
        }

        // ADODB.Errors methods
        public void Clear() {
            // Forwards to the wrapped collection. Wrappers handed out earlier still hold
            // references to the Error objects they were built from.
            m_Errors.Clear();
        }

        public void Refresh() {
            m_Errors.Refresh();
        }
    }

    /// <summary>
    /// An internal class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [DefaultMember("Description")]
    [ComVisible(true)]
    public class InternalError : Error {
        internal InternalErrors m_Errors;
        /// <summary>
        /// All seven read-only properties read from this item on every call, and nothing is cached.
        /// </summary>
        internal Error m_Error;

        internal InternalError(Error error) {
            m_Error = error;
        }

        // ADODB.Error properties
        public string Description {
            get {
                string ret = m_Error.Description;
                return ret;
            }
        }

        public int NativeError {
            get {
                int ret = m_Error.NativeError;
                return ret;
            }
        }

        public string SQLState {
            get {
                string ret = m_Error.SQLState;
                return ret;
            }
        }

        public string Source {
            get {
                string ret = m_Error.Source;
                return ret;
            }
        }

        public int Number {
            get {
                int ret = m_Error.Number;
                return ret;
            }
        }

        public string HelpFile {
            get {
                string ret = m_Error.HelpFile;
                return ret;
            }
        }

        public int HelpContext {
            get {
                int ret = m_Error.HelpContext;
                return ret;
            }
        }
    }

    /// <summary>
    /// An internal class.
    /// </summary>
    internal class ErrorEnumerator : IEnumerator {
        private InternalErrors m_Errors = null;
        private IEnumerator m_list = null;

        public ErrorEnumerator(IEnumerator list, InternalErrors Errors) {
            m_list = list;
            m_Errors = Errors;
        }
        public bool MoveNext() {
            bool ret = m_list.MoveNext();
            return ret;
        }
        public void Reset() {
            m_list.Reset();
        }
        public object Current {
            get {
                // Builds a new wrapper per read of Current. The cast throws InvalidCastException
                // if an item is not an Error.
                InternalError _InternalError = new InternalError((Error)m_list.Current);
                _InternalError.m_Errors = m_Errors;
                object ret = _InternalError;
                return ret;
            }
        }
    }
}
