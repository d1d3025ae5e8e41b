/*
 * Maps Owner to the table Owner with a caller-assigned key, two unique indexes, string lengths and
 * two datetime columns. Many properties map to columns whose names differ only in casing, such as
 * Daddr1 to DAddr1 or Url to URL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class OwnerConfiguration : IEntityTypeConfiguration<Owner>
{
    public void Configure(EntityTypeBuilder<Owner> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("Owner");

        // Description and Oname must each be unique across owners, so saving a duplicate makes
        // SaveChanges fail with a database update error.
        builder.HasIndex(e => e.Description, "UC_Owner_Description")
            .IsUnique();

        builder.HasIndex(e => e.Oname, "UC_Owner_OName")
            .IsUnique();

        // Nr is never generated, so a unique key must be assigned before an owner is added.
        builder.Property(e => e.Nr).ValueGeneratedNever();

        // These lengths size the columns when the schema is built from this model, and EF Core
        // does not check them itself before saving.
        builder.Property(e => e.Currency).HasMaxLength(5);

        builder.Property(e => e.Daddr1)
            .HasMaxLength(30)
            .HasColumnName("DAddr1");

        builder.Property(e => e.Daddr2)
            .HasMaxLength(30)
            .HasColumnName("DAddr2");

        builder.Property(e => e.Daddr3)
            .HasMaxLength(30)
            .HasColumnName("DAddr3");

        builder.Property(e => e.Daddr4)
            .HasMaxLength(30)
            .HasColumnName("DAddr4");

        builder.Property(e => e.Dcond)
            .HasMaxLength(255)
            .HasColumnName("DCond");

        // Description and Oname are the only strings marked required, which makes both of their
        // uniquely indexed columns non-null.
        builder.Property(e => e.Description)
            .IsRequired()
            .HasMaxLength(30);

        builder.Property(e => e.Dfax)
            .HasMaxLength(20)
            .HasColumnName("DFax");

        builder.Property(e => e.Dname)
            .HasMaxLength(30)
            .HasColumnName("DName");

        builder.Property(e => e.Dtel)
            .HasMaxLength(20)
            .HasColumnName("DTel");

        builder.Property(e => e.Oaddr1)
            .HasMaxLength(30)
            .HasColumnName("OAddr1");

        builder.Property(e => e.Oaddr2)
            .HasMaxLength(30)
            .HasColumnName("OAddr2");

        builder.Property(e => e.Oaddr3)
            .HasMaxLength(30)
            .HasColumnName("OAddr3");

        builder.Property(e => e.Oaddr4)
            .HasMaxLength(30)
            .HasColumnName("OAddr4");

        // Odate and PriceDate use the datetime column type rather than the provider's default type
        // for dates.
        builder.Property(e => e.Odate)
            .HasColumnType("datetime")
            .HasColumnName("ODate");

        builder.Property(e => e.Oemail)
            .HasMaxLength(50)
            .HasColumnName("OEmail");

        builder.Property(e => e.Ofax)
            .HasMaxLength(20)
            .HasColumnName("OFax");

        builder.Property(e => e.Oname)
            .IsRequired()
            .HasMaxLength(30)
            .HasColumnName("OName");

        builder.Property(e => e.Otel)
            .HasMaxLength(20)
            .HasColumnName("OTel");

        builder.Property(e => e.PriceDate)
            .HasColumnType("datetime");

        // Url maps to the column URL and allows up to 255 characters, the same as Dcond.
        builder.Property(e => e.Url)
            .HasMaxLength(255)
            .HasColumnName("URL");
    }
}
