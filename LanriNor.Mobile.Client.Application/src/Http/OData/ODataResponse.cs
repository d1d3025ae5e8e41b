using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanriNor.Mobile.Client.Application.Http.OData;

public class ODataResponse<TResult> where TResult : class
{
    #region Count
    /// <summary>
    /// Count stays null when the payload has no count.
    /// </summary>
    [JsonProperty("@odata.count")]
    [System.Text.Json.Serialization.JsonPropertyName("@odata.count")]
    public long? Count { get; set; }
    #endregion

    #region Value
    [System.Text.Json.Serialization.JsonPropertyName("value")]
    public IEnumerable<TResult>? Value { get; set; }
    #endregion
}
