/*
 * Maps ClassGroups2, keyed on Nr, with a required 30-character name and a parent link through
 * ClassGroup1Nr.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ClassGroups2Configuration : IEntityTypeConfiguration<ClassGroups2>
{
    public void Configure(EntityTypeBuilder<ClassGroups2> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("ClassGroups2");

        builder.HasIndex(e => e.Name, "Name");

        builder.Property(e => e.Name).IsRequired().HasMaxLength(30);

        // Deleting a parent group clears ClassGroup1Nr only on children EF Core is tracking;
        // untracked rows are left to the database.
        builder.HasOne(d => d.ClassGroup1NrNavigation).WithMany(p => p.ClassGroups2s)
            .HasForeignKey(d => d.ClassGroup1Nr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("ClassGroups1_ClassGroups2");
    }
}
