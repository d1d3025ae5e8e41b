/*
 * Gives the two sort directions, ascending and descending, as enum values.
 */
namespace LanriNor.Mobile.Client.Application.Http.OData;

public enum OrderByEnum
{
   Asc,
   Desc
}
