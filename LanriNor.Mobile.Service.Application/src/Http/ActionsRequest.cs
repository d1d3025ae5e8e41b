/*
 * Carries an optional start and end date, both null by default.
 */
namespace LanriNor.Mobile.Service.Application.Http;

public class ActionsRequest
{
    public DateTime? DateStart { get; set; } = null;
    public DateTime? DateEnd { get; set; } = null;
}
