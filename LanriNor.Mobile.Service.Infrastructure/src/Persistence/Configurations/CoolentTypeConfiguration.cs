/*
 * Maps CoolentType, keyed on Nr, with one text column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class CoolentTypeConfiguration : IEntityTypeConfiguration<CoolentType>
{
    public void Configure(EntityTypeBuilder<CoolentType> builder)
    {
        builder.HasKey(e => e.Nr);

        // C# forbids a member named after its class, so the column name drops this property's
        // suffix.
        builder.Property(e => e.CoolentType1)
            .HasMaxLength(50)
            .HasColumnName("CoolentType");
    }
}
