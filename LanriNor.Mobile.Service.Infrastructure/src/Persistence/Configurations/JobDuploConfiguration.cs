/*
 * Maps the JobDuplo entity for Entity Framework Core, tying each row to a duplo, a job, a
 * location, a location place and a tool-list entry through named foreign-key constraints, each
 * with its own delete rule.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class JobDuploConfiguration : IEntityTypeConfiguration<JobDuplo>
{
    public void Configure(EntityTypeBuilder<JobDuplo> builder)
    {
        builder.Property(e => e.How).HasMaxLength(255);

        // With ClientSetNull, deleting a duplo makes EF null DuploId only on the JobDuplo rows it
        // is tracking, and the database constraint takes no action.
        builder.HasOne(d => d.Duplo).WithMany(p => p.JobDuplos)
            .HasForeignKey(d => d.DuploId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_JobDuplos_ToolDuplos");

        builder.HasOne(d => d.Job).WithMany(p => p.JobDuplos)
            .HasForeignKey(d => d.JobId)
            .HasConstraintName("FK_JobDuplos_Jobs");

        // Unlike the duplo link, deleting a location or a location place also deletes its JobDuplo
        // rows.
        builder.HasOne(d => d.PlanLocNavigation).WithMany(p => p.JobDuplos)
            .HasForeignKey(d => d.PlanLoc)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("FK_JobDuplos_Locations");

        builder.HasOne(d => d.PlanPlaceNavigation).WithMany(p => p.JobDuplos)
            .HasForeignKey(d => d.PlanPlace)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("FK_JobDuplos_LocationPlaces");

        builder.HasOne(d => d.ToolListToolNavigation).WithMany(p => p.JobDuplos)
            .HasForeignKey(d => d.ToolListTool)
            .HasConstraintName("FK_JobDuplos_ToolList");
    }
}
