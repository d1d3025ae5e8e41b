/*
 * Exception that takes only a message, with no inner exception.
 */
using System;

namespace LanriNor.Mobile.Shared.Exceptions
{
    public class LanriNorMobileException : Exception
    {
        public LanriNorMobileException(string message) : base(message)
        {
        }
    }
}
