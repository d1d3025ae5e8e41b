/*
 * Maps Commission, keyed on Nr, with a unique caption and links to an address and to a state row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class CommissionConfiguration : IEntityTypeConfiguration<Commission>
{
    public void Configure(EntityTypeBuilder<Commission> builder)
    {
        builder.HasKey(e => e.Nr);

        // Unique index: saving a second commission with an existing caption fails in the database.
        builder.HasIndex(e => e.Caption, "UC_Commissions_Caption").IsUnique();

        builder.Property(e => e.Caption).HasMaxLength(20);
        builder.Property(e => e.DateEnd).HasColumnType("datetime");
        builder.Property(e => e.DateStart).HasColumnType("datetime");
        builder.Property(e => e.Subject).HasMaxLength(15);

        // Cascade: deleting an address also deletes its commissions.
        builder.HasOne(d => d.AddressNrNavigation).WithMany(p => p.Commissions)
            .HasForeignKey(d => d.AddressNr)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("AddressesCommissions");

        // ClientSetNull: only tracked commissions get State cleared when their state row is
        // deleted.
        builder.HasOne(d => d.StateNavigation).WithMany(p => p.Commissions)
            .HasForeignKey(d => d.State)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Commissions_TypeOfLogisticsState");
    }
}
