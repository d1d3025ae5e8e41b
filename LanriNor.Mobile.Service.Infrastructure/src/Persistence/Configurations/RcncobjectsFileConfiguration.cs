/*
 * Maps RcncobjectsFile rows to the RCNCObjectsFiles table, each recording one state change of an
 * NC objects file with its reason, signer and users. It has the same shape as the folder change
 * history but declares no index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class RcncobjectsFileConfiguration : IEntityTypeConfiguration<LanriNor.Mobile.Shared.Domain.Entities.Data.RcncobjectsFile>
{
    public void Configure(EntityTypeBuilder<LanriNor.Mobile.Shared.Domain.Entities.Data.RcncobjectsFile> builder)
    {
        builder.ToTable("RCNCObjectsFiles");

        builder.Property(e => e.Id)
            .HasColumnName("ID");
        // The datetime column type rounds times to SQL Server datetime precision of about 3 ms.
        builder.Property(e => e.ChangeDate).HasColumnType("datetime");
        builder.Property(e => e.ChangeReason).HasMaxLength(250);
        builder.Property(e => e.NcobjectsFilesNr)
            .HasColumnName("NCObjectsFilesNr");
        builder.Property(e => e.Signed).HasMaxLength(100);
        builder.Property(e => e.LanriNorUser).HasMaxLength(50);
        builder.Property(e => e.WindowsUser).HasMaxLength(50);

        // The from-state and to-state links each pair with their own collection on the state
        // entity, which EF needs in order to tell the two relationships apart.
        builder.HasOne(d => d.ChangeFromStateNavigation)
            .WithMany(p => p.RcncobjectsFileChangeFromStateNavigations)
            .HasForeignKey(d => d.ChangeFromState)
            .HasConstraintName("RCStatesRCNCObjectsFilesFrom");

        builder.HasOne(d => d.ChangeToStateNavigation)
            .WithMany(p => p.RcncobjectsFileChangeToStateNavigations)
            .HasForeignKey(d => d.ChangeToState)
            .HasConstraintName("RCStatesRCNCObjectsFilesTo");

        builder.HasOne(d => d.NcobjectsFilesNrNavigation)
            .WithMany(p => p.RcncobjectsFiles)
            .HasForeignKey(d => d.NcobjectsFilesNr)
            .HasConstraintName("NCObjectsFilesRCNCFolders");
    }
}
