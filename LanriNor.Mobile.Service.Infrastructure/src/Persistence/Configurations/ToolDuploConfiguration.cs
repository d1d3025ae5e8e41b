/*
 * Maps ToolDuplo to its table for EF Core: two named indexes, column names, types and lengths, one
 * database default, and six foreign keys with their navigations. Configure only records metadata
 * on the builder it receives, so it reads and writes no data.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ToolDuploConfiguration : IEntityTypeConfiguration<ToolDuplo>
{
    public void Configure(EntityTypeBuilder<ToolDuplo> builder)
    {
        builder.HasIndex(e => e.Locked, "IX_ToolDuplos_Locked");

        // Unique over the pair: a DuploNr may repeat across tools but not within one tool, so a
        // second row with ToolNr 5 and DuploNr 2 makes SaveChanges fail.
        builder.HasIndex(e => new { e.ToolNr, e.DuploNr }, "UC_ToolNr_DuploNr").IsUnique();

        builder.Property(e => e.Gdate).HasColumnType("datetime").HasColumnName("GDate");
        builder.Property(e => e.Guser).HasMaxLength(20).HasColumnName("GUser");
        builder.Property(e => e.How).HasMaxLength(255);
        builder.Property(e => e.LastUsed).HasColumnType("datetime");
        builder.Property(e => e.Mdate).HasColumnType("datetime").HasColumnName("MDate");
        builder.Property(e => e.Measured).HasColumnType("datetime");
        builder.Property(e => e.Muser).HasMaxLength(20).HasColumnName("MUser");
        // EF leaves a property with a SQL default out of the INSERT while it holds its CLR
        // default, so a ToolLife left unset is stored as 1.
        builder.Property(e => e.ToolLife).HasDefaultValueSql("((1))");
        builder.Property(e => e.UniqueText).HasMaxLength(255);

        // Each location and place key is paired with its own inverse collection, which keeps
        // CurLoc and PrevLoc, for example, as separate relationships.
        builder.HasOne(d => d.CurLocNavigation).WithMany(p => p.ToolDuplosCurLocNavigation)
            .HasForeignKey(d => d.CurLoc)
            .HasConstraintName("FK_ToolDuplos_Locations_Current");

        builder.HasOne(d => d.CurPlaceNavigation).WithMany(p => p.ToolDuploCurPlaceNavigation)
            .HasForeignKey(d => d.CurPlace)
            .HasConstraintName("FK_ToolDuplos_LocationPlaces_Current");

        builder.HasOne(d => d.DefPlaceNavigation).WithMany(p => p.ToolDuploDefPlaceNavigation)
            .HasForeignKey(d => d.DefPlace)
            .HasConstraintName("FK_ToolDuplos_LocationPlaces_Default");

        builder.HasOne(d => d.PrevLocNavigation).WithMany(p => p.ToolDuplosPrevLocNavigation)
            .HasForeignKey(d => d.PrevLoc)
            .HasConstraintName("FK_ToolDuplos_Locations_Previous");

        builder.HasOne(d => d.PrevPlaceNavigation).WithMany(p => p.ToolDuploPrevPlaceNavigation)
            .HasForeignKey(d => d.PrevPlace)
            .HasConstraintName("FK_ToolDuplos_LocationPlaces_Previous");

        builder.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolDuplos)
            .HasForeignKey(d => d.ToolNr)
            .HasConstraintName("FK_ToolDuplos_Tools");
    }
}
