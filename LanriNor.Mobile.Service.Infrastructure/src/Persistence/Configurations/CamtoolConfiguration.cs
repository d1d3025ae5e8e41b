/*
 * Maps Camtool to the CAMtools table, tying each row to a cam and to a tool, with database
 * defaults of zero for both keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class CamtoolConfiguration : IEntityTypeConfiguration<Camtool>
{
    public void Configure(EntityTypeBuilder<Camtool> builder)
    {
        builder.ToTable("CAMtools");

        builder.HasIndex(e => e.CamId, "IX_CAMtools_CamID");

        // Unique pair: a second row with CamId 5 and ToolNr 3 fails on save, while CamId 6 with
        // ToolNr 3 is accepted.
        builder.HasIndex(e => new { e.CamId, e.ToolNr }, "UC_CAMtools").IsUnique();

        builder.Property(e => e.Id).HasColumnName("ID");
        builder.Property(e => e.CamId)
            .HasDefaultValueSql("((0))")
            .HasColumnName("CamID");
        builder.Property(e => e.ToolNr).HasDefaultValueSql("((0))");
        builder.Property(e => e.UserModelName).HasMaxLength(20);

        builder.HasOne(d => d.Cam).WithMany(p => p.Camtools)
            .HasForeignKey(d => d.CamId)
            .HasConstraintName("CAMsCAMtools");

        // Deleting a tool also deletes every CAMtools row that references it.
        builder.HasOne(d => d.ToolNrNavigation).WithMany(p => p.Camtools)
            .HasForeignKey(d => d.ToolNr)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("FK_CAMtools_Tools");
    }
}
