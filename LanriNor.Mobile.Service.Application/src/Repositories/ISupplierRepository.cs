/*
 * Handles suppliers, which are read as Address entities through OData or a deferred query by id,
 * but created and updated from a SupplierDto and deleted by number. Create yields a nullable int,
 * so success can come without an id.
 */
using ErrorOr;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Mobile.Service.Application.Dtos.Logistics;
using LanriNor.Mobile.Service.Application.Dtos.OData;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Application.Repositories;

public interface ISupplierRepository
{
    ODataResult GetSuppliers(ODataQueryOptions<Address> options);

    IQueryable<Address> GetSupplier(int id);

    Task<ErrorOr<int?>> CreateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken);

    Task<ErrorOr<Success>> UpdateSupplierAsync(SupplierDto supplier, CancellationToken cancellationToken);

    Task<ErrorOr<Success>> DeleteSupplierAsync(int nr, CancellationToken cancellationToken);
}
