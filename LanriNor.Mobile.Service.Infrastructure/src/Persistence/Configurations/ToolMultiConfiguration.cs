/*
 * Maps ToolMulti as a link table keyed by the MasterNr and SubNr pair, with one relationship for
 * each half.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ToolMultiConfiguration : IEntityTypeConfiguration<ToolMulti>
{
    public void Configure(EntityTypeBuilder<ToolMulti> builder)
    {
        // The composite key stores each pairing of master and sub once, so a second row with the
        // same two numbers is rejected.
        builder.HasKey(e => new { e.MasterNr, e.SubNr });

        builder.ToTable("ToolMulti");

        builder.Property(e => e.How).HasMaxLength(30);

        // Neither foreign key cascades in the database, so deleting a referenced row does not
        // remove the links stored here.
        builder.HasOne(d => d.MasterNrNavigation).WithMany(p => p.ToolMultiMasterNrNavigations)
            .HasForeignKey(d => d.MasterNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("ToolMulti_MTools");

        builder.HasOne(d => d.SubNrNavigation).WithMany(p => p.ToolMultiSubNrNavigations)
            .HasForeignKey(d => d.SubNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("ToolMulti_STools");
    }
}
