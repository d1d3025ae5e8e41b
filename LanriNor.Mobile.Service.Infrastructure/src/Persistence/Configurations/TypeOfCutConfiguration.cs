/*
 * Maps the TypeOfCut table, keyed by Nr, which the application assigns, with one text column of at
 * most 50 characters.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class TypeOfCutConfiguration : IEntityTypeConfiguration<TypeOfCut>
{
    public void Configure(EntityTypeBuilder<TypeOfCut> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("TypeOfCut");

        builder.Property(e => e.Nr).ValueGeneratedNever();
        // C# forbids a member that shares its class's name, so the property TypeOfCut1 is mapped
        // back to the column TypeOfCut.
        builder.Property(e => e.TypeOfCut1)
            .HasMaxLength(50)
            .HasColumnName("TypeOfCut");
    }
}
