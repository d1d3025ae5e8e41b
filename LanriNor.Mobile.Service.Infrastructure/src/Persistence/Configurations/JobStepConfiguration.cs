/*
 * Maps the JobStep entity through EF Core's fluent API: a unique index on master id and step,
 * column names and lengths, database defaults, and each step's link to its JobMaster.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class JobStepConfiguration : IEntityTypeConfiguration<JobStep>
{
    public void Configure(EntityTypeBuilder<JobStep> builder)
    {
        // A JobMaster may hold each step value once; a duplicate pair fails on save.
        builder.HasIndex(e => new { e.JobMasterId, e.JobStep1 }, "UC_JobMasterId_JobStep").IsUnique();

        builder.Property(e => e.JobStep1).HasColumnName("JobStep");
        builder.Property(e => e.PostCmd).HasMaxLength(255);
        // If left at the CLR default on insert, EF Core omits the column so this SQL default
        // applies; PreHalt behaves the same.
        builder.Property(e => e.PostErr).IsRequired().HasDefaultValueSql("((1))");
        builder.Property(e => e.PostParam).HasMaxLength(255);
        builder.Property(e => e.PreCmd).HasMaxLength(255);
        builder.Property(e => e.PreHalt).IsRequired().HasDefaultValueSql("((1))");
        builder.Property(e => e.PreParam).HasMaxLength(255);

        builder.HasOne(d => d.JobMaster)
            .WithMany(p => p.JobSteps)
            .HasForeignKey(d => d.JobMasterId)
            .HasConstraintName("FK_JobSteps_JobMaster");
    }
}
