/*
 * Maps MatGroups2 to the table of that name, keyed by Nr, with each row tied through MatGroup1Nr
 * to a principal that lists it in MatGroups2s.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class MatGroups2Configuration : IEntityTypeConfiguration<MatGroups2>
{
    public void Configure(EntityTypeBuilder<MatGroups2> builder)
    {
        builder.HasKey(e => e.Nr);

        // Pins the table name so it does not depend on the DbSet property name.
        builder.ToTable("MatGroups2");

        builder.Property(e => e.Description).HasMaxLength(50);

        // The database does not cascade; EF nulls MatGroup1Nr only on tracked MatGroups2 entities
        // when their principal is deleted.
        builder.HasOne(d => d.MatGroup1NrNavigation).WithMany(p => p.MatGroups2s)
            .HasForeignKey(d => d.MatGroup1Nr)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
