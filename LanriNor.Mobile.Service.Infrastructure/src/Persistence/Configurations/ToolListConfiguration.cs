/*
 * Maps ToolList rows, keyed by Nr, each tying a tool number to a list number, with database
 * defaults of 0 for Feed and Speed.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ToolListConfiguration : IEntityTypeConfiguration<ToolList>
{
    public void Configure(EntityTypeBuilder<ToolList> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("ToolList");

        // The index is not unique, so the model lets one tool appear more than once in the same
        // list.
        builder.HasIndex(e => new { e.ToolListNr, e.ToolNr }, "IX_ToolListNr_ToolNr");

        builder.Property(e => e.Feed).HasDefaultValueSql("((0))");
        builder.Property(e => e.How).HasMaxLength(255);
        builder.Property(e => e.Speed).HasDefaultValueSql("((0))");

        builder.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.ToolList)
            .HasForeignKey(d => d.ToolListNr)
            .HasConstraintName("FK_ToolList_ToolLists");

        // With ClientSetNull, deleting a tool does not cascade to these rows in the database.
        builder.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolLists)
            .HasForeignKey(d => d.ToolNr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ToolList_Tools");
    }
}
