/*
 * Maps PartPic to its table: the caller sets Id, DxffullFileName is required, and OwnerNr ties
 * each row to an owner that lists it in PartPics; Part rows point to it through PartPicId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class PartPicConfiguration : IEntityTypeConfiguration<PartPic>
{
    public void Configure(EntityTypeBuilder<PartPic> builder)
    {
        builder.HasKey(e => e.Id);

        // The database never generates this Id, so a new PartPic must have its Id set before
        // saving.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.DummyTs).HasColumnType("datetime").HasColumnName("_dummy_ts");
        // IsRequired makes the column NOT NULL, so a PartPic cannot be saved without a file name;
        // it may be up to 255 characters.
        builder.Property(e => e.DxffullFileName).IsRequired().HasMaxLength(255).HasColumnName("DXFFullFileName");
        builder.Property(e => e.Mdate).HasColumnType("datetime").HasColumnName("MDate");
        builder.Property(e => e.Name1).HasMaxLength(50);
        builder.Property(e => e.Name2).HasMaxLength(50);

        builder.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.PartPics)
            .HasForeignKey(d => d.OwnerNr)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
