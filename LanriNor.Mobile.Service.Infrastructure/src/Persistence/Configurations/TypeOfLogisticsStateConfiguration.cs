/*
 * Maps the TypeOfLogisticsState lookup table with an application-supplied ID and a required
 * caption of up to 50 characters.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class TypeOfLogisticsStateConfiguration : IEntityTypeConfiguration<TypeOfLogisticsState>
{
    public void Configure(EntityTypeBuilder<TypeOfLogisticsState> builder)
    {
        builder.ToTable("TypeOfLogisticsState");

        // A unique index on Caption makes inserting a duplicate caption fail in the database.
        builder.HasIndex(e => e.Caption, "UC_TypeOfLogisticsState_Caption").IsUnique();

        // Because of ValueGeneratedNever, EF Core expects each new row to carry its own ID.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.Caption).IsRequired().HasMaxLength(50);
    }
}
