/*
 * Turns an exception and its chain of inner exceptions into ErrorOr errors, one per exception,
 * outermost first. Each error gets the caller's chosen error type, a fixed "General.*" code, the
 * exception message as its description, and metadata holding the type name, message and stack
 * trace. The generic overload builds that list and wraps it as ErrorOr<TValue>, so a method
 * returning ErrorOr can hand it straight back from a catch block.
 */
using ErrorOr;

namespace LanriNor.Mobile.Shared.Domain;

public static class ExceptionErrorOrExtensions
{
    /// <summary>
    /// Example: an InvalidOperationException wrapping an IOException gives an ErrorOr in the error
    /// state holding two errors, outer first.
    /// </summary>
    public static ErrorOr<TValue> ToErrorOrError<TValue>(this Exception ex, ErrorType expectedErrorType = ErrorType.Unexpected)
    {
        var error = ex.ToErrorOrError(expectedErrorType).ToErrorOr<TValue>();

        return error;
    }

    public static List<Error> ToErrorOrError(this Exception ex, ErrorType expectedErrorType = ErrorType.Unexpected)
    {
        var errors = new List<Error>();

        // This recursive local function appends to the shared errors list; because it adds before
        // it recurses, the list runs from the outermost exception to the innermost.
        void AddError(Exception exception)
        {
            // A null assembly-qualified name or stack trace becomes an empty string, so no
            // metadata value is null; the stack trace is null for an exception that was never
            // thrown.
            var metadata = new Dictionary<string, object>
            {
                { "type", exception.GetType().AssemblyQualifiedName ?? string.Empty },
                { "message", exception.Message },
                { "stackTrace", exception.StackTrace ?? string.Empty }
            };

            // The error type comes from the captured parameter, not from the exception, so every
            // exception in the chain gets the same type and code.
            switch (expectedErrorType)
            {
                case ErrorType.Validation:
                    errors.Add(Error.Validation(code: "General.Validation", description: exception.Message, metadata: metadata));
                    break;

                case ErrorType.Forbidden:
                    errors.Add(Error.Forbidden(code: "General.Forbidden", description: exception.Message, metadata: metadata));
                    break;

                case ErrorType.Unexpected:
                    errors.Add(Error.Unexpected(code: "General.Unexpected", description: exception.Message, metadata: metadata));
                    break;

                case ErrorType.NotFound:
                    errors.Add(Error.NotFound(code: "General.NotFound", description: exception.Message, metadata: metadata));
                    break;

                case ErrorType.Unauthorized:
                    errors.Add(Error.Unauthorized(code: "General.Unauthorized", description: exception.Message, metadata: metadata));
                    break;

                case ErrorType.Conflict:
                    errors.Add(Error.Conflict(code: "General.Conflict", description: exception.Message, metadata: metadata));
                    break;

                case ErrorType.Failure:
                    errors.Add(Error.Failure(code: "General.Failure", description: exception.Message, metadata: metadata));
                    break;

                // Any ErrorType value not listed above falls back to Unexpected.
                default:
                    errors.Add(Error.Unexpected(code: "General.Unexpected", description: exception.Message, metadata: metadata));
                    break;
            }

            // Recursion depth equals the length of the inner-exception chain.
            if (exception.InnerException != null)
            {
                AddError(exception.InnerException);
            }
        }

        AddError(ex);

        return errors;
    }
}
