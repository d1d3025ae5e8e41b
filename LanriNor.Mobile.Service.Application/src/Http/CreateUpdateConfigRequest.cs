/*
 * Wraps a single optional Data string, which stays null unless set.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class CreateUpdateConfigRequest
{
    public string? Data{ get; set; }
}
