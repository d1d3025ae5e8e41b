/*
 * Maps Class, keyed on Nr, and links it to its owning class group through ClassGroup2Nr.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ClassConfiguration : IEntityTypeConfiguration<Class>
{
    public void Configure(EntityTypeBuilder<Class> builder)
    {
        // The key is set explicitly, since EF Core's convention only finds properties named Id or
        // ClassId.
        builder.HasKey(e => e.Nr);

        builder.HasIndex(e => e.Name, "Name");

        builder.Property(e => e.Comment).HasMaxLength(150);
        builder.Property(e => e.DummyTs)
            .HasColumnType("datetime")
            .HasColumnName("_dummy_ts");
        builder.Property(e => e.Name).IsRequired().HasMaxLength(30);

        // ClientSetNull clears ClassGroup2Nr only on tracked classes when their group is deleted;
        // the database takes no action.
        builder.HasOne(d => d.ClassGroup2NrNavigation).WithMany(p => p.Classes)
            .HasForeignKey(d => d.ClassGroup2Nr)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("ClassGroups2_Classes");
    }
}
