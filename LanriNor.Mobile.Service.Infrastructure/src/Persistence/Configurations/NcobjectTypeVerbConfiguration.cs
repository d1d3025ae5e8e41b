/*
 * Maps NcobjectTypeVerb entities onto the NCObjectTypeVerbs table, keyed by Nr. Each row is linked
 * to one object type and one verb by two foreign keys, and their column and constraint names are
 * set explicitly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcobjectTypeVerbConfiguration : IEntityTypeConfiguration<NcobjectTypeVerb>
{
    public void Configure(EntityTypeBuilder<NcobjectTypeVerb> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCObjectTypeVerbs");

        builder.Property(e => e.NcobjectTypeNr).HasColumnName("NCObjectTypeNr");

        builder.Property(e => e.NcobjectVerbNr).HasColumnName("NCObjectVerbNr");

        builder.Property(e => e.Parameter).HasMaxLength(255);

        builder.HasOne(d => d.NcobjectTypeNrNavigation)
            .WithMany(p => p.NcobjectTypeVerbs)
            .HasForeignKey(d => d.NcobjectTypeNr)
            .HasConstraintName("NCObjectTypesNCObjectTypeVerbs");

        // Unlike the object type link above, which keeps the default, deleting a verb does not
        // cascade here. EF Core only clears NcobjectVerbNr on dependents it is already tracking.
        builder.HasOne(d => d.NcobjectVerbNrNavigation)
            .WithMany(p => p.NcobjectTypeVerbs)
            .HasForeignKey(d => d.NcobjectVerbNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("NCObejctVerbsNCObjectTypeVerbs");
    }
}
