using ErrorOr;

namespace LanriNor.Mobile.Shared.Domain;

public static class ProtectErrorOrExtensions
{
    /// <summary>
    /// Runs func with self and returns its result; an exception thrown by func becomes a failed
    /// ErrorOr whose errors (one per InnerException level) all have the given type.
    /// </summary>
    public static ErrorOr<TResult> Protect<TSelf, TResult>(this TSelf self, Func<TSelf, ErrorOr<TResult>> func, ErrorType errorType = ErrorType.Unexpected)
    {
        try
        {
            return func(self);
        }
        catch (Exception ex)
        {
            return ex.ToErrorOrError<TResult>(errorType);
        }
    }
}
