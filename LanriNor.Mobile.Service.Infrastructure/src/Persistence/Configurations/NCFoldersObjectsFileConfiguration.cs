/*
 * Maps the link rows in NCFoldersObjectsFiles. Each row ties one folder to one object file through
 * two foreign keys, and a composite index speeds up finding a folder's files.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcfoldersObjectsFileConfiguration : IEntityTypeConfiguration<NcfoldersObjectsFile>
{
    public void Configure(EntityTypeBuilder<NcfoldersObjectsFile> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCFoldersObjectsFiles");

        // Column order matters here: the index serves lookups by NcfolderNr alone or by both keys,
        // but not lookups by NcobjectsFilesNr alone.
        builder.HasIndex(e => new { e.NcfolderNr, e.NcobjectsFilesNr }, "IX_NCFoldersObjectsFiles_FileSearch");

        builder.Property(e => e.NcfolderNr).HasColumnName("NCFolderNr");
        builder.Property(e => e.NcobjectsFilesNr).HasColumnName("NCObjectsFilesNr");

        // With ClientSetNull, deleting a tracked folder makes EF clear this key on the link rows
        // it has loaded. The database takes no action itself, so link rows that were not loaded
        // still reference the folder.
        builder.HasOne(d => d.NcfolderNrNavigation)
            .WithMany(p => p.NcfoldersObjectsFiles)
            .HasForeignKey(d => d.NcfolderNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_NCFoldersObjectsFiles_NCFolderNr");

        builder.HasOne(d => d.NcobjectsFilesNrNavigation)
            .WithMany(p => p.NcfoldersObjectsFiles)
            .HasForeignKey(d => d.NcobjectsFilesNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_NCFoldersObjectsFiles_NCObjectsFilesNr");
    }
}
