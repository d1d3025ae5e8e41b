/*
 * Tells EF Core how MatClass maps to its table: Nr is the key, three text columns get size limits,
 * and each MatClass belongs through MatGroup2Nr to a MatGroups2 row that lists it in MatClasses.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class MatClassConfiguration : IEntityTypeConfiguration<MatClass>
{
    public void Configure(EntityTypeBuilder<MatClass> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.Property(e => e.Description).HasMaxLength(50);
        builder.Property(e => e.Dmc).HasMaxLength(10).HasColumnName("DMC");
        builder.Property(e => e.Quality).HasMaxLength(50);

        // ClientSetNull means the database does not cascade; deleting the MatGroups2 row nulls
        // MatGroup2Nr only on MatClass entities EF is tracking.
        builder.HasOne(d => d.MatGroup2NrNavigation).WithMany(p => p.MatClasses)
            .HasForeignKey(d => d.MatGroup2Nr)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
