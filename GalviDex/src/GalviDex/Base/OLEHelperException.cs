/*
 * Exception type for OLE helper failures, built with a default message, a custom message, or a
 * wrapped inner exception.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base {
	/// <summary>
	/// Keeps this type hidden from COM clients.
	/// </summary>
	[ComVisible(false)] 
	public class OLEHelperException : Exception {
		public OLEHelperException() : base ("OLEHelper error has occured.") {}
		public OLEHelperException(string msg) : base (msg) {}
		public OLEHelperException(string msg, Exception  innerException) : base (msg,innerException) {}
	}
}
