/*
 * Maps NcroleMachine onto NCRoleMachines as a link between user roles and machines. Its composite
 * key of UserRoleId and NcmachineNr allows each pair once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcroleMachineConfiguration : IEntityTypeConfiguration<NcroleMachine>
{
    public void Configure(EntityTypeBuilder<NcroleMachine> builder)
    {
        builder.HasKey(e => new { e.UserRoleId, e.NcmachineNr });

        builder.ToTable("NCRoleMachines");

        builder.Property(e => e.NcmachineNr).HasColumnName("NCMachineNr");

        // Deleting a machine does not cascade to these rows; EF Core only clears the key on
        // tracked dependents. The user role side keeps the default, which is cascade, because its
        // key is required.
        builder.HasOne(d => d.NcmachineNrNavigation)
            .WithMany(p => p.NcroleMachines)
            .HasForeignKey(d => d.NcmachineNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("NCMachinesNCRoleMachines");

        builder.HasOne(d => d.UserRole)
            .WithMany(p => p.NcroleMachines)
            .HasForeignKey(d => d.UserRoleId)
            .HasConstraintName("AppUserRolesNCRoleMachines");
    }
}
