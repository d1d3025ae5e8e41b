/*
 * Maps NcobjectType to NCObjectTypes, keyed on Nr. It sets length limits, column names that differ
 * from the property names, and a database default for UseOnExport.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcobjectTypeConfiguration : IEntityTypeConfiguration<NcobjectType>
{
    public void Configure(EntityTypeBuilder<NcobjectType> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCObjectTypes");

        builder.Property(e => e.Caption).HasMaxLength(15);
        builder.Property(e => e.Descript).HasMaxLength(50);
        // Pins the column type to datetime instead of letting the provider choose one.
        builder.Property(e => e.DummyTs)
    .HasColumnName("dummy_ts")
    .HasColumnType("datetime");
        builder.Property(e => e.EnableRctool).HasColumnName("EnableRCTool");
        builder.Property(e => e.FileExtension).HasMaxLength(15);
        builder.Property(e => e.ServerAppName).HasMaxLength(255);

        // As with FolderNameTypeFixed, EF leaves a CLR-default value out of the insert, so ((1))
        // is stored in its place.
        builder.Property(e => e.UseOnExport)
            .IsRequired()
            .HasDefaultValueSql("((1))");
    }
}
