/*
 * Maps ToolListAddOn to the ToolListAddOn table with key Nr, an index for lookups by list and
 * part, and two foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ToolListAddOnConfiguration : IEntityTypeConfiguration<ToolListAddOn>
{
    public void Configure(EntityTypeBuilder<ToolListAddOn> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("ToolListAddOn");

        builder.HasIndex(e => new { e.ToolListNr, e.ApartId }, "IX_ToolListNr_APartID");

        builder.Property(e => e.ApartId).HasColumnName("APartID");
        builder.Property(e => e.How).HasMaxLength(255);
        // Nbr left at its CLR default on insert is omitted from the INSERT, and the database
        // stores 1.
        builder.Property(e => e.Nbr).HasDefaultValueSql("((1))");

        // ClientSetNull creates this constraint without a database cascade, and EF handles tracked
        // add-ons itself when their part is deleted.
        builder.HasOne(d => d.Apart).WithMany(p => p.ToolListAddOns)
            .HasForeignKey(d => d.ApartId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_ToolListAddOn_AParts");

        builder.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.ToolListAddOns)
            .HasForeignKey(d => d.ToolListNr)
            .HasConstraintName("FK_ToolListAddOn_ToolLists");
    }
}
