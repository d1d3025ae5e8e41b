/*
 * Maps the NcfolderStati entity to the NCFolderStati table, keyed on Nr, with Descript capped at
 * 20 characters; EF Core calls Configure while it builds the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcfolderStatiConfiguration : IEntityTypeConfiguration<NcfolderStati>
{
    public void Configure(EntityTypeBuilder<NcfolderStati> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCFolderStati");

        builder.Property(e => e.Descript).HasMaxLength(20);
    }
}
