/*
 * Holds an access token, its expiry time and the claims taken from it, which the User constructor
 * reads.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Xml.Serialization;

namespace LanriNor.Mobile.Client.Application.Pocos.Authentication;

public sealed class ParsedTokenData
{
    public string? AccessToken { get; set; }

    /// <summary>
    /// All three serializers skip the claims, so a deserialized instance starts with an empty list.
    /// </summary>
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [XmlIgnore]
    public List<Claim> Claims { get; private set; } = [];

    public DateTime AccessTokenExpireAt { get; set; } = DateTime.MinValue;
}
