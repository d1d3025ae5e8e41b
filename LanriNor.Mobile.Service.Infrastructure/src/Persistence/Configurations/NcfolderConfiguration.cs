/*
 * Maps the Ncfolder entity onto the NCFolders table for Entity Framework Core, which calls
 * Configure while it builds the model. It sets the primary key, two unique indexes, column types,
 * lengths and names, and links each folder to a folder status and an NC machine.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

/// <summary>
/// Configuration class for <see cref="Ncfolder"/>
/// </summary>
public class NcfolderConfiguration : IEntityTypeConfiguration<Ncfolder>
{
    public void Configure(EntityTypeBuilder<Ncfolder> builder)
    {
        builder.HasKey(e => e.Nr);
        builder.ToTable("NCFolders");

        // Uniqueness covers the pair, so machine 3 with No 1 and machine 4 with No 1 can both
        // exist, but a second machine 3 row with No 1 is rejected.
        builder.HasIndex(e => new { e.NcmachineNr, e.No }, "MachineNr_No")
            .IsUnique();
        // Unlike No, Name must be unique across all folders, whatever the machine.
        builder.HasIndex(e => e.Name, "UC_NCFolders_Name")
            .IsUnique();

        builder.Property(e => e.DateInserted).HasColumnType("datetime");
        builder.Property(e => e.DateModified).HasColumnType("datetime");
        builder.Property(e => e.Descript1).HasMaxLength(50);
        builder.Property(e => e.Descript2).HasMaxLength(50);
        builder.Property(e => e.Descript3).HasMaxLength(50);
        builder.Property(e => e.DrawingIdx).HasMaxLength(50);
        builder.Property(e => e.DummyTs)
            .HasColumnType("datetime")
            .HasColumnName("_dummy_ts");
        builder.Property(e => e.Info1).HasMaxLength(50);
        builder.Property(e => e.Info2).HasMaxLength(50);
        builder.Property(e => e.Info3).HasMaxLength(50);
        builder.Property(e => e.Info4).HasMaxLength(50);
        builder.Property(e => e.Name)
            .IsRequired()
            .HasMaxLength(50);
        // Explicit names are needed where the column casing differs from the property name.
        builder.Property(e => e.NcfolderStatusNr).HasColumnName("NCFolderStatusNr");
        builder.Property(e => e.NcmachineNr).HasColumnName("NCMachineNr");
        builder.Property(e => e.RelDir).HasMaxLength(255);
        builder.Property(e => e.UserIdinserted)
            .HasMaxLength(50)
            .HasColumnName("UserIDInserted");
        builder.Property(e => e.UserIdmodified)
            .HasMaxLength(50)
            .HasColumnName("UserIDModified");
        builder.Property(e => e.WorkSeq).HasMaxLength(5);

        // With ClientSetNull, deleting a status makes EF null NcfolderStatusNr only on tracked
        // folders, and the database constraint takes no action itself.
        builder.HasOne(d => d.NcfolderStatusNrNavigation).WithMany(p => p.Ncfolders)
            .HasForeignKey(d => d.NcfolderStatusNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("NCFolderStatiNCFolders");

        // Deleting a machine is handled the same way, through the named NCMachinesNCFolders
        // constraint.
        builder.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.Ncfolders)
            .HasForeignKey(d => d.NcmachineNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("NCMachinesNCFolders");
    }
}
