/*
 * Turns ErrorOr results from application services into HTTP responses for the controllers that
 * derive from this base. It also sets the shared route, version, authorization, media types and
 * documented status codes. An action passes a service result to HandleResult, CreatedAtAction or
 * NoContent. On success the response is 204, 201 or 200. Every error branch goes through
 * HandleErrors, which maps the first error's numeric type to a status code using the private
 * ErrorType constants.
 */
using System.Net.Mime;
using Asp.Versioning;
using ErrorOr;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using LanriNor.Mobile.Shared.Domain;

namespace LanriNor.Mobile.Service.API.Controllers
{
    [ApiController]
    [ApiVersion("1")]
    [Route("api/wt/v{version:apiVersion}/[controller]")]
    [Authorize]
    [Consumes(MediaTypeNames.Application.Json, "application/x-www-form-urlencoded", "text/plain", "multipart/form-data")]
    [Produces(MediaTypeNames.Application.Json)]
    [ApiConventionType(typeof(DefaultApiConventions))]
    [ProducesResponseType(StatusCodes.Status500InternalServerError)]
    [ProducesResponseType(StatusCodes.Status401Unauthorized)]
    [ProducesResponseType(StatusCodes.Status404NotFound)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    [ApiExplorerSettings(GroupName = "LanriNor Mobile Api")]
    public abstract class ApiControllerBase : ControllerBase
    {
        /// <summary>
        /// ErrorOr's Created, Updated and Deleted markers carry no payload, so they become 204. Any
        /// other value, including an empty collection, is returned with 200.
        /// </summary>
        protected ActionResult HandleResult<T>(ErrorOr<T> result)
        {
            return result.Match(
                onValue => onValue switch
                {
                    ErrorOr.Created => NoContent(),
                    ErrorOr.Updated => NoContent(),
                    ErrorOr.Deleted => NoContent(),
                    _ => Ok(onValue)
                },
                HandleErrors
            );
        }

        /// <summary>
        /// Answers 201 with a Location built from actionName and the entity's Id, so the named
        /// action is expected to take an id route value.
        /// </summary>
        protected ActionResult CreatedAtAction<T>(ErrorOr<T> value, string actionName = "Get")
            where T : class, IEntity
        {
           return value.Match(
               entity => CreatedAtAction(actionName, new { id = entity.Id }, entity),
               HandleErrors
           );
        }

        protected ActionResult NoContent<T>(ErrorOr<T> value)
        {
            return value.Match(
                _ => NoContent(),
                HandleErrors
            );
        }

        protected ActionResult HandleErrors(IEnumerable<Error> errors)
        {
            // Only the first error chooses the status code, but the whole list goes into the body.
            // First throws if the sequence is empty. For example, Error.Custom(100, ...) has
            // NumericType 100, matches DescendantsExist and gives 400.
            var firstError = errors.First();

            return firstError.NumericType switch
            {
                (int)ErrorType.DescendantsExist => BadRequest(errors),
                (int)ErrorType.AccessForbidden => BadRequest(errors),
                (int)ErrorType.BadRequest => BadRequest(errors),
                (int)ErrorType.NotFound => NotFound(errors),
                (int)ErrorType.Unauthorized => Unauthorized(errors),
                (int)ErrorType.Conflict => Conflict(errors),
                (int)ErrorType.Failure => StatusCode(StatusCodes.Status500InternalServerError, errors),
                (int)ErrorType.Unexpected => StatusCode(StatusCodes.Status500InternalServerError, errors),
                _ => StatusCode(StatusCodes.Status500InternalServerError, errors),
            };
        }

        protected ActionResult HandleError(Error error) => HandleErrors(new[] { error });

        /// <summary>
        /// ErrorOr's error types and the custom ones the services may raise with Error.Custom.
        /// </summary>
        private static class ErrorType
        {
            /// <summary>
            /// Inside this class the name ErrorType means this nested class, which is why ErrorOr's
            /// own enum is written out in full.
            /// </summary>
            public const int NotFound = (int)ErrorOr.ErrorType.NotFound;
            public const int Unauthorized = (int)ErrorOr.ErrorType.Unauthorized;
            public const int Conflict = (int)ErrorOr.ErrorType.Conflict;
            public const int Failure = (int)ErrorOr.ErrorType.Failure;
            public const int Unexpected = (int)ErrorOr.ErrorType.Unexpected;
            /// <summary>
            /// These custom codes lie outside ErrorOr's enum values, and HandleErrors maps both of
            /// them to 400.
            /// </summary>
            public const int DescendantsExist = 100;
            public const int AccessForbidden = 101;
            public const int BadRequest = (int)ErrorOr.ErrorType.Validation;
        }
    }
}
