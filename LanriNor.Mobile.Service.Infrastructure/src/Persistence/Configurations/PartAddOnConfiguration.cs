/*
 * Maps PartAddOn rows that link a Part and an Apart through PartId and ApartId, with an Nbr column
 * that defaults to 1 in the database.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class PartAddOnConfiguration : IEntityTypeConfiguration<PartAddOn>
{
    public void Configure(EntityTypeBuilder<PartAddOn> builder)
    {
        builder.ToTable("PartAddOn");

        builder.HasKey(e => e.Nr);

        // This composite index is not unique, so the same pair can occur more than once, and it
        // serves lookups by PartId alone or by both columns.
        builder.HasIndex(e => new { e.PartId, e.ApartId }, "IX_PartID_APartID");

        builder.Property(e => e.ApartId).HasColumnName("APartID");

        builder.Property(e => e.How).HasMaxLength(255);

        // When Nbr holds its CLR default on insert, EF leaves it out so that the database stores
        // 1.
        builder.Property(e => e.Nbr).HasDefaultValueSql("((1))");

        builder.Property(e => e.PartId).HasColumnName("PartID");

        // Deleting an Apart sets ApartId to null only on tracked add-ons, and the database
        // constraint does not cascade.
        builder.HasOne(d => d.Apart).WithMany(p => p.PartAddOnAparts)
            .HasForeignKey(d => d.ApartId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_PartAddOn_AParts");

        builder.HasOne(d => d.Part).WithMany(p => p.PartAddOnParts)
            .HasForeignKey(d => d.PartId)
            .HasConstraintName("FK_PartAddOn_Parts");
    }
}
