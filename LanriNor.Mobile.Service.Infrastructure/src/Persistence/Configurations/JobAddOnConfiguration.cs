/*
 * Maps JobAddOn rows, keyed by Nr, each linked to a job, a part and a job duplo through named
 * foreign keys, with an index for job and part lookups.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations
{
    public class JobAddOnConfiguration : IEntityTypeConfiguration<JobAddOn>
    {
        public void Configure(EntityTypeBuilder<JobAddOn> builder)
        {
            builder.HasKey(e => e.Nr);

            builder.ToTable("JobAddOn");

            builder.HasIndex(e => new { e.JobId, e.ApartId }, "IX_JobId_APartID");

            // The property is ApartId but the column is spelled APartId; the index above uses the
            // property name.
            builder.Property(e => e.ApartId).HasColumnName("APartId");

            builder.Property(e => e.How).HasMaxLength(255);

            // The database fills Nbr with 1 when an insert leaves it out.
            builder.Property(e => e.Nbr).HasDefaultValueSql("((1))");

            // ClientSetNull: deleting a part nulls ApartId only on add-ons EF is tracking; the
            // database constraint takes no cascade action.
            builder.HasOne(d => d.Apart).WithMany(p => p.JobAddOns)
                .HasForeignKey(d => d.ApartId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_JobAddOn_Parts");

            builder.HasOne(d => d.JobDuplo).WithMany(p => p.JobAddOns)
                .HasForeignKey(d => d.JobDuploId)
                .HasConstraintName("FK_JobAddOn_JobDuplos");

            builder.HasOne(d => d.Job).WithMany(p => p.JobAddOns)
                .HasForeignKey(d => d.JobId)
                .HasConstraintName("FK_JobAddOn_Jobs");
        }
    }
}
