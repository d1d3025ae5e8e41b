/*
 * Maps the EntityLog entity: key Id, the required entity name, and links to the user and
 * workstation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class EntityLogConfiguration : IEntityTypeConfiguration<EntityLog>
{
    public void Configure(EntityTypeBuilder<EntityLog> builder)
    {
        builder.HasKey(e => e.Id);

        builder.Property(e => e.Entity).IsRequired().HasMaxLength(50);
        // Timestamp uses datetime, not EF's default datetime2, so its precision is about 3 ms.
        builder.Property(e => e.Timestamp).HasColumnType("datetime");

        builder.HasOne(d => d.AppUser).WithMany(p => p.EntityLogs)
            .HasForeignKey(d => d.AppUserId);

        builder.HasOne(d => d.Workstation).WithMany(p => p.EntityLogs)
            .HasForeignKey(d => d.WorkstationId);
    }
}
