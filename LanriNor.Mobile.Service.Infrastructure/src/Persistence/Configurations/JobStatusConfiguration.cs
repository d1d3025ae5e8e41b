/*
 * Maps JobStatus to the JobStatus table, with a required caption that must be unique across rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class JobStatusConfiguration : IEntityTypeConfiguration<JobStatus>
{
    public void Configure(EntityTypeBuilder<JobStatus> builder)
    {
        builder.ToTable("JobStatus");

        builder.HasIndex(e => e.Caption, "UC_JobStatus_Caption").IsUnique();

        // ValueGeneratedNever makes EF send the Id set in code, so the database generates no key.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.Caption)
            .IsRequired()
            .HasMaxLength(50);
    }
}
