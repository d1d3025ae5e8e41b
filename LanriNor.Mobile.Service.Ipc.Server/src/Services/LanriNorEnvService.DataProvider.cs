/*
 * Gives the partial LanriNorEnvService a WTDataProvider field for database queries.
 */
using GalviDex.Base;

namespace LanriNor.Mobile.Service.Ipc.Server.Services;

internal partial class LanriNorEnvService
{
    private readonly WTDataProvider _dataProvider;
}
