/*
 * Stores a license entry as a display name, two text fields, a byte array and the integer V.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class License : Entity
{
    public int Nr { get; set; }

    public string DisplayName { get; set; }

    public string Lic { get; set; }

    public string Hlid { get; set; }

    public byte[] Eclic { get; set; }

    public int V { get; set; }
}
