/*
 * Maps the CustomData entity for EF Core. It sets the key Nr, the required columns and their
 * lengths, column names whose casing differs from the property names, and links to ten other
 * entities. Each of those entities exposes a CustomData collection of the rows that point at it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class CustomDataConfiguration : IEntityTypeConfiguration<CustomData>
{
    public void Configure(EntityTypeBuilder<CustomData> builder)
    {
        // Nr is the primary key, set here explicitly rather than left to naming conventions.
        builder.HasKey(e => e.Nr);

        // The column is "CName" while the property is Cname; without HasColumnName EF would look
        // for a column "Cname". IsRequired makes the column NOT NULL, and HasMaxLength sizes it,
        // as nvarchar(50) on SQL Server.
        builder.Property(e => e.Cname).IsRequired().HasMaxLength(50).HasColumnName("CName");
        builder.Property(e => e.Cnamespace).IsRequired().HasMaxLength(50).HasColumnName("CNamespace");
        // Both dates use the older datetime type rather than EF's default datetime2, which has a
        // narrower range (from 1753) and about 3 ms precision.
        builder.Property(e => e.Gdate).HasColumnType("datetime").HasColumnName("GDate");
        builder.Property(e => e.Guser).IsRequired().HasMaxLength(20).HasColumnName("GUser");
        builder.Property(e => e.JobDuplosId).HasColumnName("JobDuplosID");
        builder.Property(e => e.JobId).HasColumnName("JobID");
        builder.Property(e => e.Mdate).HasColumnType("datetime").HasColumnName("MDate");
        builder.Property(e => e.Muser).IsRequired().HasMaxLength(20).HasColumnName("MUser");
        builder.Property(e => e.NcfolderNr).HasColumnName("NCFolderNr");
        builder.Property(e => e.NcobjectsFilesNr).HasColumnName("NCObjectsFilesNr");
        builder.Property(e => e.PartId).HasColumnName("PartID");
        builder.Property(e => e.ToolDuploId).HasColumnName("ToolDuploID");
        // ValC is limited to 255 characters but may be null, since it is not marked required.
        builder.Property(e => e.ValC).HasMaxLength(255);
        builder.Property(e => e.ValD).HasColumnType("datetime");

        // None of these relations sets OnDelete, so EF Core picks each delete behavior by
        // convention from whether the key property is nullable.
        builder.HasOne(d => d.CutDataNrNavigation).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.CutDataNr);

        builder.HasOne(d => d.Job).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.JobId);

        builder.HasOne(d => d.JobDuplos).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.JobDuplosId);

        builder.HasOne(d => d.NcfolderNrNavigation).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.NcfolderNr);

        builder.HasOne(d => d.NcobjectsFilesNrNavigation).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.NcobjectsFilesNr);

        builder.HasOne(d => d.Part).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.PartId);

        builder.HasOne(d => d.ToolDuplo).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.ToolDuploId);

        builder.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.ToolListNr);

        builder.HasOne(d => d.ToolListToolNrNavigation).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.ToolListToolNr);

        builder.HasOne(d => d.ToolNrNavigation).WithMany(p => p.CustomData)
            .HasForeignKey(d => d.ToolNr);
    }
}
