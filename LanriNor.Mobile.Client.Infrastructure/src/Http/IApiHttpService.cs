using ErrorOr;

using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace LanriNor.Mobile.Client.Infrastructure.Http;

/// <summary>
/// Defines a service for sending HTTP GET, POST, PUT, and DELETE requests to an API endpoint and processing the
/// responses.
/// </summary>
/// <remarks>Implementations of this interface provide asynchronous methods for common API operations, including
/// support for cancellation and response deserialization. All methods return results wrapped in an ErrorOr type, which
/// enables consistent error handling across successful and failed API calls.</remarks>
public interface IApiHttpService
    : IDisposable
{
    /// <summary>
    /// Occurs before the HTTP request is sent to the mobile API platform.
    /// </summary>
    /// <remarks>Attach a handler to this event to customize, log, or modify the HTTP request prior to its
    /// transmission. This is commonly used to add custom headers, parameters, or perform logging tasks before sending
    /// or processing the request.</remarks>
    event EventHandler<HttpRequestMessageEventArgs>? OnPrepareRequest;

    /// <summary>
    /// Sends an HTTP GET request to the specified relative URI and deserializes the response to the specified type.
    /// </summary>
    /// <typeparam name="TResult">The type to which the response content will be deserialized.</typeparam>
    /// <param name="relativeUri">The relative URI for the GET request. This should be a path relative to the base address of the
    /// HTTP client.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>An ErrorOr object containing the deserialized response of type <typeparamref name="TResult"/> if the request
    /// was successful, or an error if the request failed.</returns>
    Task<ErrorOr<TResult>> GetAsync<TResult>(Uri relativeUri, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously streams a sequence of results from the specified relative URI using an HTTP GET request.
    /// </summary>
    /// <remarks>The method employs streaming to process large or continuous HTTP responses without buffering
    /// the entire response in memory. This is suitable for scenarios such as processing logs, large datasets, or
    /// real-time event feeds. If the response contains invalid or unexpected data, an exception may be
    /// thrown.</remarks>
    /// <typeparam name="TResult">The type of objects to be deserialized from the streamed response.</typeparam>
    /// <param name="relativeUri">The relative URI to send the HTTP GET request to. This should be a path relative to the base address of
    /// the HTTP client.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the streaming operation.</param>
    /// <returns>An asynchronous stream containing objects of type <typeparamref name="TResult"/> deserialized from the
    /// HTTP response.</returns>
    IAsyncEnumerable<TResult> GetStreamedAsync<TResult>(Uri relativeUri, CancellationToken cancellationToken = default);

    /// <summary>
    /// Sends a POST request to the specified relative URI with the provided data and deserializes the response to the
    /// specified result type.
    /// </summary>
    /// <typeparam name="TData">The type of the data to be sent in the request body. Must be a reference type.</typeparam>
    /// <typeparam name="TResult">The type to which the response content will be deserialized.</typeparam>
    /// <param name="relativeUri">The relative URI for the POST request. This should be a path relative to the base address of the HTTP client.
    /// Cannot be null.</param>
    /// <param name="data">The data to be sent in the body of the POST request. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>An ErrorOr object containing the result of deserializing the response content to the specified result type if
    /// the request is successful, or an error if the request fails.</returns>
    Task<ErrorOr<TResult>> PostAsync<TData, TResult>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class;


    /// <summary>
    /// Sends a POST request to the specified relative URI with the provided data and returns a success or error result.
    /// </summary>
    /// <typeparam name="TData">The type of the data to be sent in the POST request. Must be a reference type.</typeparam>
    /// <param name="relativeUri">The relative URI for the POST request. This should be a path relative to the base address of the HTTP client.
    /// Cannot be null.</param>
    /// <param name="data">The data to include in the body of the POST request. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an ErrorOr object indicating success
    /// or failure of the POST request.</returns>
    Task<ErrorOr<Success>> PostAsync<TData>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class;


    /// <summary>
    /// Sends a PUT request to the specified relative URI with the provided data and deserializes the response to the
    /// specified result type.
    /// </summary>
    /// <typeparam name="TData">The type of the data to send in the request body. Must be a reference type.</typeparam>
    /// <typeparam name="TResult">The type to which the response content will be deserialized.</typeparam>
    /// <param name="relativeUri">The relative URI for the PUT request. This should be a path relative to the base address of the HTTP client.
    /// Cannot be null.</param>
    /// <param name="data">The data to send in the body of the PUT request. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>An ErrorOr object containing the result of deserializing the response content to type TResult if the request is
    /// successful, or an error if the request fails.</returns>
    Task<ErrorOr<TResult>> PutAsync<TData, TResult>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class;


    /// <summary>
    /// Sends a PUT request to the specified relative URI with the provided data and returns a success indicator upon
    /// completion.
    /// </summary>
    /// <typeparam name="TData">The type of the data to be sent in the PUT request. Must be a reference type.</typeparam>
    /// <param name="relativeUri">The relative URI to which the PUT request will be sent. The URI must be relative to the base address of the
    /// HTTP client.</param>
    /// <param name="data">The data to be included in the body of the PUT request. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an ErrorOr object indicating
    /// success if the PUT request completes successfully; otherwise, an error.</returns>
    Task<ErrorOr<Success>> PutAsync<TData>(Uri relativeUri, TData data, CancellationToken cancellationToken = default)
        where TData : class;


    /// <summary>
    /// Sends a DELETE request to the specified relative URI and returns a success result if the operation completes
    /// successfully.
    /// </summary>
    /// <param name="relativeUri">The relative URI for the DELETE request. This should be a path relative to the base address of the HTTP
    /// client.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an ErrorOr object indicating
    /// success if the DELETE request completes without error; otherwise, an error.</returns>
    Task<ErrorOr<Success>> DeleteAsync(Uri relativeUri, CancellationToken cancellationToken = default);


    /// <summary>
    /// Sends a DELETE request to the specified relative URI and returns the deserialized response of type TResult.
    /// </summary>
    /// <typeparam name="TResult">The type to which the response content will be deserialized.</typeparam>
    /// <param name="relativeUri">The relative URI for the DELETE request. Must be a relative URI appended to the base address of the HTTP
    /// client.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>An ErrorOr object containing the deserialized result of type TResult if the request succeeds, or an error if
    /// the request fails.</returns>
    Task<ErrorOr<TResult>> DeleteAsync<TResult>(Uri relativeUri, CancellationToken cancellationToken = default);


    /// <summary>
    /// Sends a DELETE request to the specified relative URI with the provided data and returns the deserialized result
    /// of type <typeparamref name="TResult"/>.
    /// </summary>
    /// <typeparam name="TData">The type of the data to be serialized and sent in the DELETE request body.</typeparam>
    /// <typeparam name="TResult">The type of the result expected from the DELETE request's response, deserialized from the response body.</typeparam>
    /// <param name="relativeUri">The relative URI for the DELETE request. Should not include the base address.</param>
    /// <param name="data">The data to be sent in the body of the DELETE request.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the request.</param>
    /// <returns>An ErrorOr object containing the deserialized result of type TResult if the request succeeds, or an error if
    /// the request fails.</returns>
    Task<ErrorOr<TResult>> DeleteAsync<TData, TResult>(Uri relativeUri, TData data, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously downloads the content from the specified relative URI as a byte array.
    /// </summary>
    /// <remarks>If the response content is empty or a null value is received, an error result is returned. Ensure that the <paramref name="relativeUri"/> is valid and
    /// accessible to avoid failures.</remarks>
    /// <param name="relativeUri">The relative URI from which to download the content. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the download operation.</param>
    /// <returns>An <see cref="ErrorOr{T}"/> containing the downloaded content as a byte array if the operation succeeds, or an
    /// error if the request fails or the content is empty.</returns>
    Task<ErrorOr<byte[]>> DownloadContentAsync(Uri relativeUri, CancellationToken cancellationToken = default);

    /// <summary>
    /// Downloads content from the specified URI and prepares it as a downloadable file in the web browser.
    /// </summary>
    /// <remarks>This method requires a valid IJSRuntime instance and is intended for use in Blazor or other .NET
    /// web scenarios where browser interop is available. The download will be initiated in the user's browser and may
    /// be subject to browser security restrictions.</remarks>
    /// <param name="relativeUri">The URI of the content to download. Must not be null and should reference a valid, accessible resource.</param>
    /// <param name="fileName">The name to assign to the downloaded file. Must not be null or empty.</param>
    /// <param name="jsRuntime">An instance of IJSRuntime used to interact with the browser for file download operations. Must not be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the download operation.</param>
    /// <returns>An ErrorOr object containing a success indicator if the content is successfully downloaded and prepared; otherwise,
    /// contains error information.</returns>
    Task<ErrorOr<Success>> DownloadContentAsStreamByWebBrowserAsync(Uri relativeUri, string fileName, IJSRuntime jsRuntime, CancellationToken cancellationToken = default);
}
