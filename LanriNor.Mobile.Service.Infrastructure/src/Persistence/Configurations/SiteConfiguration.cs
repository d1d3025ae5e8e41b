/*
 * Maps Site, keyed by Nr, with a Name of at most 50 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class SiteConfiguration : IEntityTypeConfiguration<Site>
{
    public void Configure(EntityTypeBuilder<Site> builder)
    {
        builder.HasKey(e => e.Nr);

        // Nr is never generated by the database, so each new Site must be given its number before
        // it is saved.
        builder.Property(e => e.Nr).ValueGeneratedNever();
        builder.Property(e => e.Name).HasMaxLength(50);
    }
}
