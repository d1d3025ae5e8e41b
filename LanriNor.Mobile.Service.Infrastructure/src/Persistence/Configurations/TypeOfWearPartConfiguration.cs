/*
 * Maps the TypeOfWearPart lookup table: an application-assigned ID plus a required caption of up
 * to 50 characters.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class TypeOfWearPartConfiguration : IEntityTypeConfiguration<TypeOfWearPart>
{
    public void Configure(EntityTypeBuilder<TypeOfWearPart> builder)
    {
        builder.ToTable("TypeOfWearPart");

        // The unique index name UC_WearPart_Caption is kept as written in the schema.
        builder.HasIndex(e => e.Caption, "UC_WearPart_Caption").IsUnique();

        // ValueGeneratedNever means the ID must be set before insert.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.Caption).IsRequired().HasMaxLength(50);
    }
}
