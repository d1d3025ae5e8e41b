/*
 * A value type that holds either a success value or an error object, built through OfOk, OfError
 * or OfNothing.
 */
namespace LanriNor.Mobile.Shared
{
    public struct Result<TOk, TError> where TError : class
    {
        public Result(TOk ok, TError error)
        {
            Ok = ok;
            Error = error;
        }

        public TOk Ok { get; private set; }
        public TError Error { get; private set; }

        /// <summary>
        /// Only Error decides the outcome, so OfError(null) reports ok and the value of Ok is never
        /// checked.
        /// </summary>
        public bool IsOk() =>
            Error == null;

        public static Result<TOk, TError> OfOk(TOk ok) =>
            new Result<TOk, TError>(ok, null);

        public static Result<TOk, TError> OfError(TError error) =>
            new Result<TOk, TError>(default(TOk), error);

        public static Result<Nothing, TError> OfNothing() =>
            new Result<Nothing, TError>(default(Nothing), null);
    }
}
