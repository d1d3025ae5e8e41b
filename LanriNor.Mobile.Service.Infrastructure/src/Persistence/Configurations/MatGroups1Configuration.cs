/*
 * Maps MatGroups1 to the table of that name, keyed by Nr, with each row tied through StandardNr to
 * a principal that lists it in MatGroups1s.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class MatGroups1Configuration : IEntityTypeConfiguration<MatGroups1>
{
    public void Configure(EntityTypeBuilder<MatGroups1> builder)
    {
        builder.HasKey(e => e.Nr);

        // Pins the table name so it does not depend on EF Core's naming convention, which uses the
        // DbSet property name.
        builder.ToTable("MatGroups1");

        builder.Property(e => e.Description).HasMaxLength(50);

        builder.HasOne(d => d.StandardNrNavigation).WithMany(p => p.MatGroups1s)
            .HasForeignKey(d => d.StandardNr)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
