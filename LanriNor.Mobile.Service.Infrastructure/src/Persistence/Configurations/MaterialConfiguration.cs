/*
 * Maps Material, keyed by Nr, to its table: all configured text columns are capped at 50
 * characters, several PascalCase properties are renamed to upper-case columns, and each Material
 * belongs through MatClassNr to a MatClass.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class MaterialConfiguration : IEntityTypeConfiguration<Material>
{
    public void Configure(EntityTypeBuilder<Material> builder)
    {
        builder.HasKey(e => e.Nr);

        // HasColumnName keeps the upper-case column spelling, so Afnor is read from and written to
        // AFNOR; Description, Quality, StNr and User keep their property names.
        builder.Property(e => e.Afnor).HasMaxLength(50).HasColumnName("AFNOR");
        builder.Property(e => e.Bs).HasMaxLength(50).HasColumnName("BS");
        builder.Property(e => e.Description).HasMaxLength(50);
        builder.Property(e => e.Din).HasMaxLength(50).HasColumnName("DIN");
        builder.Property(e => e.Gost).HasMaxLength(50).HasColumnName("GOST");
        builder.Property(e => e.Jis).HasMaxLength(50).HasColumnName("JIS");
        builder.Property(e => e.Quality).HasMaxLength(50);
        builder.Property(e => e.Ss).HasMaxLength(50).HasColumnName("SS");
        builder.Property(e => e.StNr).HasMaxLength(50);
        builder.Property(e => e.Uni).HasMaxLength(50).HasColumnName("UNI");
        builder.Property(e => e.Uns).HasMaxLength(50).HasColumnName("UNS");
        builder.Property(e => e.Usa).HasMaxLength(50).HasColumnName("USA");
        builder.Property(e => e.User).HasMaxLength(50);

        // Deleting a MatClass does not cascade in the database; EF nulls MatClassNr only on
        // Materials it is tracking, so untracked referencing rows make the delete fail wherever
        // the foreign key constraint exists.
        builder.HasOne(d => d.MatClassNrNavigation).WithMany(p => p.Materials)
            .HasForeignKey(d => d.MatClassNr)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
