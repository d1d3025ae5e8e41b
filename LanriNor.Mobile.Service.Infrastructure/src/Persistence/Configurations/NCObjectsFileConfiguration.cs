/*
 * Maps NcobjectsFile to NCObjectsFiles, keyed on Nr. Each file row links to an object type, a
 * folder row and a tool list, and it carries audit columns recording who inserted, modified and
 * last used it, and when.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcobjectsFileConfiguration : IEntityTypeConfiguration<NcobjectsFile>
{
    public void Configure(EntityTypeBuilder<NcobjectsFile> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCObjectsFiles");

        // The index leads with NcobjectTypeNr and includes the listed display columns. A search by
        // object type can then read file name, tool list, dates and comment from the index alone,
        // without reading the table rows.
        builder.HasIndex(e => new
        {
            e.NcobjectTypeNr,
            e.Nr,
            e.FileName,
            e.ToolListNr,
            e.DateInserted,
            e.DateModified,
            e.Comment
        }, "IX_NCObjectsFiles_NCObjectTypeNr_FileSearch");

        builder.Property(e => e.Comment).HasMaxLength(80);
        builder.Property(e => e.DateInserted).HasColumnType("datetime");
        builder.Property(e => e.DateModified).HasColumnType("datetime");
        builder.Property(e => e.DateUsed).HasColumnType("datetime");
        builder.Property(e => e.FileName).HasMaxLength(255);
        builder.Property(e => e.NcfolderAsObject).HasColumnName("NCFolderAsObject");
        builder.Property(e => e.NcobjectTypeNr).HasColumnName("NCObjectTypeNr");
        // IsRequired(false) makes RelDir, and UserIdused below, nullable columns whatever the
        // property's own nullability.
        builder.Property(e => e.RelDir).HasMaxLength(255).IsRequired(false);
        builder.Property(e => e.UserIdinserted).HasMaxLength(50).HasColumnName("UserIDInserted");
        builder.Property(e => e.UserIdmodified).HasMaxLength(50).HasColumnName("UserIDModified");
        builder.Property(e => e.UserIdused).HasMaxLength(50).HasColumnName("UserIDUsed").IsRequired(false);

        builder.HasOne(d => d.NcfolderAsObjectNavigation)
            .WithMany(p => p.NcobjectsFiles)
            .HasForeignKey(d => d.NcfolderAsObject)
            .HasConstraintName("FK_NCObjectsFiles_NCFolderAsObject");

        // Only this relationship uses ClientSetNull. The folder and tool list links take EF's
        // convention from the nullability of their foreign keys.
        builder.HasOne(d => d.NcobjectTypeNrNavigation)
            .WithMany(p => p.NcobjectsFiles)
            .HasForeignKey(d => d.NcobjectTypeNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_NCObjectsFiles_NCObjectTypes");

        builder.HasOne(d => d.ToolListNrNavigation)
            .WithMany(p => p.NcobjectsFiles)
            .HasForeignKey(d => d.ToolListNr)
            .HasConstraintName("FK_NCObjectsFiles_ToolLists");
    }
}
