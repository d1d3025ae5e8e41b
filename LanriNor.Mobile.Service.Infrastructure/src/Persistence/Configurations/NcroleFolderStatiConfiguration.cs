/*
 * Maps NcroleFolderStati onto NCRoleFolderStati as a link between user roles and folder statuses.
 * Its composite key of the two foreign keys allows each role and status pair only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcroleFolderStatiConfiguration : IEntityTypeConfiguration<NcroleFolderStati>
{
    public void Configure(EntityTypeBuilder<NcroleFolderStati> builder)
    {
        builder.HasKey(e => new { e.UserRoleId, e.NcfolderStatusNr });

        builder.ToTable("NCRoleFolderStati");

        // The primary key leads with UserRoleId, so this separate index serves lookups by status
        // number alone.
        builder.HasIndex(e => e.NcfolderStatusNr, "IX_NCRoleFolderStati_StatusNr");

        builder.Property(e => e.NcfolderStatusNr).HasColumnName("NCFolderStatusNr");

        builder.HasOne(d => d.NcfolderStatusNrNavigation)
            .WithMany(p => p.NcroleFolderStatis)
            .HasForeignKey(d => d.NcfolderStatusNr)
            .HasConstraintName("NCFolderStatiNCRoleFolderStati");

        builder.HasOne(d => d.UserRole)
            .WithMany(p => p.NcroleFolderStatis)
            .HasForeignKey(d => d.UserRoleId)
            .HasConstraintName("AppUserRolesNCRoleFolderStati");
    }
}
