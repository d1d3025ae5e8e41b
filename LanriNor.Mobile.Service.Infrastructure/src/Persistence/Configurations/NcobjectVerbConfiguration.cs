/*
 * Maps NcobjectVerb entities onto the NCObjectVerbs table, keyed by Nr, and limits Descript to 50
 * characters and Name to 15.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcobjectVerbConfiguration : IEntityTypeConfiguration<NcobjectVerb>
{
    public void Configure(EntityTypeBuilder<NcobjectVerb> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCObjectVerbs");

        // Unique index: no two verbs may share a Name, and saving a duplicate fails in the
        // database.
        builder.HasIndex(e => e.Name, "UC_NCObjectVerbs_Name").IsUnique();

        builder.Property(e => e.Descript).HasMaxLength(50);

        builder.Property(e => e.Name).HasMaxLength(15);
    }
}
