/*
 * Maps Rcncfolder rows to the RCNCFolders table, each recording one change of an NC folder between
 * two states along with its reason, signer and users. The key is found by convention on Id and
 * stored in the ID column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class RcncfolderConfiguration : IEntityTypeConfiguration<LanriNor.Mobile.Shared.Domain.Entities.Data.Rcncfolder>
{
    public void Configure(EntityTypeBuilder<LanriNor.Mobile.Shared.Domain.Entities.Data.Rcncfolder> builder)
    {
        builder.ToTable("RCNCFolders");

        // The index is not unique, so it speeds up lookups by folder and revision while still
        // letting several rows share both values.
        builder.HasIndex(e => new { e.NcfoldersNr, e.Revision }, "IX_RCNCFolders_NCFNrRev");

        builder.Property(e => e.Id)
            .HasColumnName("ID");
        // SQL Server datetime keeps only about 3 ms precision, so stored change times can be
        // rounded.
        builder.Property(e => e.ChangeDate).HasColumnType("datetime");
        builder.Property(e => e.ChangeReason).HasMaxLength(250);
        builder.Property(e => e.NcfoldersNr)
            .HasColumnName("NCFoldersNr");
        builder.Property(e => e.Signed).HasMaxLength(100);
        builder.Property(e => e.LanriNorUser).HasMaxLength(50);
        builder.Property(e => e.WindowsUser).HasMaxLength(50);

        // Both state relationships target the same entity, so each names its own inverse
        // collection to keep from-state and to-state links apart.
        builder.HasOne(d => d.ChangeFromStateNavigation)
            .WithMany(p => p.RcncfolderChangeFromStateNavigations)
            .HasForeignKey(d => d.ChangeFromState)
            .HasConstraintName("RCStatesRCNCFoldersFrom");

        builder.HasOne(d => d.ChangeToStateNavigation)
            .WithMany(p => p.RcncfolderChangeToStateNavigations)
            .HasForeignKey(d => d.ChangeToState)
            .HasConstraintName("RCStatesRCNCFoldersTo");

        builder.HasOne(d => d.NcfoldersNrNavigation)
            .WithMany(p => p.Rcncfolders)
            .HasForeignKey(d => d.NcfoldersNr)
            .HasConstraintName("NCFoldersRCNCFolders");
    }
}
