/*
 * Maps the License entity: Nr as the key, a unique Lic and HLID pair, and column names and
 * lengths.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class LicenseConfiguration : IEntityTypeConfiguration<License>
{
    public void Configure(EntityTypeBuilder<License> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.HasIndex(e => new { e.Lic, e.Hlid }, "UC_LICHLID").IsUnique();

        // Nothing generates Nr, so each new License must carry its own Nr before it is inserted.
        builder.Property(e => e.Nr).ValueGeneratedNever();
        builder.Property(e => e.DisplayName).HasMaxLength(30);
        builder.Property(e => e.Eclic).HasColumnName("ECLic");
        builder.Property(e => e.Hlid).IsRequired().HasMaxLength(8).HasColumnName("HLID");
        builder.Property(e => e.Lic).HasMaxLength(255);
    }
}
