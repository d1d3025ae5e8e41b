/*
 * Maps the FiltersOrder entity to its table as a link between app users and filters, keyed by both
 * ids, with a named foreign key to each side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations
{
    public class FiltersOrderConfiguration : IEntityTypeConfiguration<FiltersOrder>
    {
        public void Configure(EntityTypeBuilder<FiltersOrder> builder)
        {
            // A composite key allows only one row per user and filter pair, so saving a second row
            // for the same pair fails.
            builder.HasKey(e => new { e.AppUserId, e.FilterId });

            builder.ToTable("FiltersOrder");

            builder.HasOne(d => d.AppUser).WithMany(p => p.FiltersOrders)
                .HasForeignKey(d => d.AppUserId)
                .HasConstraintName("FK_FiltersOrder_AppUsers");

            builder.HasOne(d => d.Filter).WithMany(p => p.FiltersOrders)
                .HasForeignKey(d => d.FilterId)
                .HasConstraintName("FK_FiltersOrder_Filters");
        }
    }
}
