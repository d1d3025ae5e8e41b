/*
 * Maps Ncmachine to NCMachines, keyed on Nr. It bounds the text columns and keeps machine names
 * unique through a named unique index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcmachineConfiguration : IEntityTypeConfiguration<Ncmachine>
{
    public void Configure(EntityTypeBuilder<Ncmachine> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCMachines");

        // Wherever this index exists in the database, a second row with an existing Name is
        // rejected, and SaveChanges fails.
        builder.HasIndex(e => e.Name, "UC_NCMachines_Name").IsUnique();

        builder.Property(e => e.CommandExe).HasMaxLength(255);
        builder.Property(e => e.CommandParams).HasMaxLength(255);
        builder.Property(e => e.CommandToolTip).HasMaxLength(255);
        builder.Property(e => e.Descript).HasMaxLength(50);
        builder.Property(e => e.ExportPath).HasMaxLength(255);

        // When the property holds its CLR default on insert, EF leaves the column out, so the
        // database default ((1)) supplies the value.
        builder.Property(e => e.FolderNameTypeFixed)
            .IsRequired()
            .HasDefaultValueSql("((1))");

        builder.Property(e => e.Name).HasMaxLength(20);
    }
}
