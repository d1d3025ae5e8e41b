/*
 * Maps JobMaster to the JobMaster table, with a required 50-character name, length limits on the
 * report and printer columns, server-side defaults, and a link to a job type whose deletion does
 * not cascade.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class JobMasterConfiguration : IEntityTypeConfiguration<JobMaster>
{
    public void Configure(EntityTypeBuilder<JobMaster> builder)
    {
        builder.ToTable("JobMaster");

        builder.Property(e => e.Name)
            .IsRequired()
            .HasMaxLength(50);
        builder.Property(e => e.ToolListPrinter).HasMaxLength(255);
        builder.Property(e => e.ToolListReport).HasMaxLength(255);
        builder.Property(e => e.UnloadReport).HasMaxLength(255);
        // The server supplies 1 when an insert leaves this column out, and 0 for WarningThreshold.
        builder.Property(e => e.UseDefaultPrinter)
            .IsRequired()
            .HasDefaultValueSql("((1))");
        builder.Property(e => e.WarningThreshold).HasDefaultValueSql("((0))");

        // ClientSetNull means EF nulls JobType on tracked masters when a job type is deleted,
        // while the database does nothing.
        builder.HasOne(d => d.JobTypeNavigation)
            .WithMany(p => p.JobMasters)
            .HasForeignKey(d => d.JobType)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_JobMaster_TypeOfJobMaster");
    }
}
