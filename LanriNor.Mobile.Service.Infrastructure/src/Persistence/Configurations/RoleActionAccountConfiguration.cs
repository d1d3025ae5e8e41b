/*
 * Maps RoleActionAccount, keyed by Nr, which links a from-account and a to-account with an action
 * type and a user role. None of the four links cascades in the database; each uses ClientSetNull.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class RoleActionAccountConfiguration : IEntityTypeConfiguration<RoleActionAccount>
{
    public void Configure(EntityTypeBuilder<RoleActionAccount> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.Property(e => e.Caption).HasMaxLength(50);

        // Two keys point to Accounts, so neither cascades (SQL Server allows one cascade path).
        builder.HasOne(d => d.AccountNrFromNavigation).WithMany(p => p.RoleActionAccountAccountNrFromNavigations)
            .HasForeignKey(d => d.AccountNrFrom)
            .OnDelete(DeleteBehavior.ClientSetNull);

        // The to-account link has its own inverse collection,
        // RoleActionAccountAccountNrToNavigations, so EF can tell it apart from the from-account
        // link that targets the same Accounts.
        builder.HasOne(d => d.AccountNrToNavigation).WithMany(p => p.RoleActionAccountAccountNrToNavigations)
            .HasForeignKey(d => d.AccountNrTo)
            .OnDelete(DeleteBehavior.ClientSetNull);

        // Deleting an action type or user role leaves the database rows in place; EF nulls
        // ActionTypeNr or UserRoleId only on RoleActionAccount entities it is tracking.
        builder.HasOne(d => d.ActionTypeNrNavigation).WithMany(p => p.RoleActionAccounts)
            .HasForeignKey(d => d.ActionTypeNr)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.UserRole).WithMany(p => p.RoleActionAccounts)
            .HasForeignKey(d => d.UserRoleId)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
