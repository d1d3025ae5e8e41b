/*
 * Maps Standard, keyed by Nr, whose Name is required and at most 50 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class StandardConfiguration : IEntityTypeConfiguration<Standard>
{
    public void Configure(EntityTypeBuilder<Standard> builder)
    {
        builder.HasKey(e => e.Nr);

        // IsRequired makes Name NOT NULL in the schema, so saving a Standard without a name fails.
        builder.Property(e => e.Name).IsRequired().HasMaxLength(50);
    }
}
