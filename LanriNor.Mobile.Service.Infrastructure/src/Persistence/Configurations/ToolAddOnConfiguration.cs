/*
 * Maps the ToolAddOn entity onto the ToolAddOn table for EF Core, setting its key, a composite
 * index, column details and its links to AParts and Tools.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ToolAddOnConfiguration : IEntityTypeConfiguration<ToolAddOn>
{
    public void Configure(EntityTypeBuilder<ToolAddOn> builder)
    {
        builder.HasKey(e => e.Nr);
        builder.ToTable("ToolAddOn");

        builder.HasIndex(e => new { e.ToolNr, e.ApartId }, "IX_ToolNr_APartID");

        builder.Property(e => e.ApartId)
            .HasColumnName("APartID");
        builder.Property(e => e.How)
            .HasMaxLength(255);
        // When an insert leaves this column out, the database stores 1.
        builder.Property(e => e.Nbr)
            .HasDefaultValueSql("((1))");

        // Deleting an Apart does not cascade; EF nulls ApartId on tracked add-ons instead.
        builder.HasOne(d => d.Apart).WithMany(p => p.ToolAddOns)
            .HasForeignKey(d => d.ApartId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ToolAddOn_AParts");

        builder.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolAddOns)
            .HasForeignKey(d => d.ToolNr)
            .HasConstraintName("FK_ToolAddOn_Tools");
    }
}
