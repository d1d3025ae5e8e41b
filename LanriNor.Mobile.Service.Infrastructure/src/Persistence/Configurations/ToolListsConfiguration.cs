/*
 * Maps the ToolLists table, keyed by Nr. It names the columns whose casing differs from their
 * properties, caps string lengths, and makes Ident required and unique. It also relates rows to a
 * machine, a material and a material class.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ToolListsConfiguration : IEntityTypeConfiguration<ToolLists>
{
    public void Configure(EntityTypeBuilder<ToolLists> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("ToolLists");

        // Together with IsRequired on Ident below, this gives every row a distinct, non-null
        // Ident. Inserting a second list with an Ident already in use fails on SaveChanges.
        builder.HasIndex(e => e.Ident, "UC_ToolLists_Ident").IsUnique();

        builder.Property(e => e.Descript).HasMaxLength(80);
        builder.Property(e => e.FileName).HasMaxLength(50);
        builder.Property(e => e.Gdate).HasColumnType("datetime").HasColumnName("GDate");
        builder.Property(e => e.Gsign).HasMaxLength(50).HasColumnName("GSign");
        builder.Property(e => e.Ident).IsRequired().HasMaxLength(50);
        builder.Property(e => e.InfoLink).HasMaxLength(255);
        builder.Property(e => e.Mdate).HasColumnType("datetime").HasColumnName("MDate");
        builder.Property(e => e.Msign).HasMaxLength(50).HasColumnName("MSign");
        builder.Property(e => e.Ncp).HasMaxLength(20).HasColumnName("NCP");
        builder.Property(e => e.Order).HasMaxLength(50);
        builder.Property(e => e.Rem).HasMaxLength(255);
        builder.Property(e => e.RevisionTag).HasMaxLength(10);
        // Unlike Gdate and Mdate, Tdate gets a length limit of 20 and no datetime column type.
        builder.Property(e => e.Tdate).HasMaxLength(20).HasColumnName("TDate");
        builder.Property(e => e.Who).HasMaxLength(20);

        // The constraint names are given as they stand, so the database constraints carry these
        // exact names rather than names EF would generate.
        builder.HasOne(d => d.MachineNrNavigation).WithMany(p => p.ToolList1s)
            .HasForeignKey(d => d.MachineNr)
            .HasConstraintName("Reference34");

        builder.HasOne(d => d.MaterialNrNavigation).WithMany(p => p.ToolLists1s)
            .HasForeignKey(d => d.MaterialNr)
            .HasConstraintName("MaterialsToolLists");

        builder.HasOne(d => d.MatClassNrNavigation).WithMany(p => p.ToolList1s)
            .HasForeignKey(d => d.MatClassNr)
            .HasConstraintName("MatClassesToolLists");
    }
}
