/*
 * Maps the Machine entity to its table for Entity Framework Core by setting its key, a unique name
 * index, column names, lengths, database defaults and two foreign-key relationships. EF Core calls
 * Configure while building the model, so these rules shape both queries and migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class MachineConfiguration : IEntityTypeConfiguration<Machine>
{
    public void Configure(EntityTypeBuilder<Machine> builder)
    {
        // Nr is the primary key, so EF Core identifies tracked machines by it and rejects two
        // tracked instances with the same Nr in one context.
        builder.HasKey(e => e.Nr);

        // Because the index is unique, saving a second machine with an existing Name fails in the
        // database during SaveChanges, not when the entity is added.
        builder.HasIndex(e => e.Name, "UC_Machines_Name").IsUnique();

        // All fifteen of these properties are capped at 20 characters and mapped to columns whose
        // names differ from the property names only in letter case.
        builder.Property(e => e.C10cmt)
            .HasMaxLength(20)
            .HasColumnName("C10Cmt");
        builder.Property(e => e.C11cmt)
            .HasMaxLength(20)
            .HasColumnName("C11Cmt");
        builder.Property(e => e.C12cmt)
            .HasMaxLength(20)
            .HasColumnName("C12Cmt");
        builder.Property(e => e.C13cmt)
            .HasMaxLength(20)
            .HasColumnName("C13Cmt");
        builder.Property(e => e.C14cmt)
            .HasMaxLength(20)
            .HasColumnName("C14Cmt");
        builder.Property(e => e.C15cmt)
            .HasMaxLength(20)
            .HasColumnName("C15Cmt");
        builder.Property(e => e.C1cmt)
            .HasMaxLength(20)
            .HasColumnName("C1Cmt");
        builder.Property(e => e.C2cmt)
            .HasMaxLength(20)
            .HasColumnName("C2Cmt");
        builder.Property(e => e.C3cmt)
            .HasMaxLength(20)
            .HasColumnName("C3Cmt");
        builder.Property(e => e.C4cmt)
            .HasMaxLength(20)
            .HasColumnName("C4Cmt");
        builder.Property(e => e.C5cmt)
            .HasMaxLength(20)
            .HasColumnName("C5Cmt");
        builder.Property(e => e.C6cmt)
            .HasMaxLength(20)
            .HasColumnName("C6Cmt");
        builder.Property(e => e.C7cmt)
            .HasMaxLength(20)
            .HasColumnName("C7Cmt");
        builder.Property(e => e.C8cmt)
            .HasMaxLength(20)
            .HasColumnName("C8Cmt");
        builder.Property(e => e.C9cmt)
            .HasMaxLength(20)
            .HasColumnName("C9Cmt");
        // With a SQL default, EF Core treats the property as generated on insert: if it still
        // holds its CLR default when a row is added, EF omits it and the database fills it. This
        // also holds for the later HasDefaultValueSql properties.
        builder.Property(e => e.Fmax)
            .HasDefaultValueSql("((999999))")
            .HasColumnName("FMax");
        builder.Property(e => e.Fssynchro).HasColumnName("FSSynchro");
        builder.Property(e => e.Name)
            .IsRequired()
            .HasMaxLength(20);
        // IsRequired makes this column NOT NULL, and the database default still applies on insert
        // as described above.
        builder.Property(e => e.OriginL)
            .IsRequired()
            .HasDefaultValueSql("((1))");
        builder.Property(e => e.Pmax)
            .HasDefaultValueSql("((999999))")
            .HasColumnName("PMax");
        builder.Property(e => e.PresetAdapter).HasMaxLength(5);
        builder.Property(e => e.PresetFileDef).HasMaxLength(50);
        builder.Property(e => e.PresetPp)
            .HasMaxLength(8)
            .HasColumnName("PresetPP");
        builder.Property(e => e.Rem).HasMaxLength(20);
        builder.Property(e => e.RotTool)
            .IsRequired()
            .HasDefaultValueSql("((1))");
        builder.Property(e => e.ShowFs).HasColumnName("ShowFS");
        builder.Property(e => e.Smax)
            .HasDefaultValueSql("((999999))")
            .HasColumnName("SMax");
        builder.Property(e => e.Stability)
            .HasDefaultValueSql("((1))");
        builder.Property(e => e.Tdigits)
            .HasDefaultValueSql("((8))")
            .HasColumnName("TDigits");
        builder.Property(e => e.ToolsNrPrefix)
            .HasDefaultValueSql("((0))");
        builder.Property(e => e.Trelation).HasColumnName("TRelation");

        // Clutch is the foreign key behind ClutchNavigation, and the referenced entity's Machines
        // collection is the inverse side.
        builder.HasOne(d => d.ClutchNavigation)
            .WithMany(p => p.Machines)
            .HasForeignKey(d => d.Clutch)
            .HasConstraintName("Reference19");

        // MatchC follows the same pattern under its own constraint name.
        builder.HasOne(d => d.MatchCNavigation)
            .WithMany(p => p.Machines)
            .HasForeignKey(d => d.MatchC)
            .HasConstraintName("Reference20");
    }
}
