/*
 * Maps the ToolPart entity for Entity Framework Core, with a composite key on ToolNr and Pos,
 * renamed columns, and links to a part and a tool.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ToolPartConfiguration : IEntityTypeConfiguration<ToolPart>
{
    public void Configure(EntityTypeBuilder<ToolPart> builder)
    {
        builder.HasKey(e => new { e.ToolNr, e.Pos }).HasName("ToolNr_Pos");

        builder.HasIndex(e => e.PartId, "PartID");

        builder.Property(e => e.AdjDmval).HasColumnName("AdjDMVal");
        builder.Property(e => e.AdjXval).HasColumnName("AdjXVal");
        builder.Property(e => e.AdjZval).HasColumnName("AdjZVal");
        builder.Property(e => e.How)
            .HasMaxLength(50);
        // Nbr falls back to 1 in the database when EF Core sends no value for it.
        builder.Property(e => e.Nbr).HasDefaultValueSql("((1))");
        builder.Property(e => e.PartId).HasColumnName("PartID");

        // With ClientSetNull, deleting a Part makes EF Core null PartId on tool parts it is
        // tracking, instead of leaving the delete to a database cascade.
        builder.HasOne(d => d.Part).WithMany(p => p.ToolParts)
            .HasForeignKey(d => d.PartId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("Reference25");

        // No delete behavior is set here, so EF Core's convention for this foreign key applies.
        builder.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolParts)
            .HasForeignKey(d => d.ToolNr)
            .HasConstraintName("Reference3");
    }
}
