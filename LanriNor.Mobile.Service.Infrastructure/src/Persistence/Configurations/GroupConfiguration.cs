/*
 * Maps the Group entity: caller-assigned ids, database defaults, length limits, lookup indexes,
 * and two relationships, one to another Group and one to an owner.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations
{
    public class GroupConfiguration : IEntityTypeConfiguration<Group>
    {
        public void Configure(EntityTypeBuilder<Group> builder)
        {
            // Indexes only speed lookups; none is marked unique, so duplicate name or position
            // combinations are allowed.
            builder.HasIndex(e => new { e.GroupId, e.Pos }, "GroupID_Pos");

            builder.HasIndex(e => new { e.Name1, e.Name2 }, "Name1_Name2");

            builder.HasIndex(e => new { e.OwnerNr, e.Name1, e.Name2 }, "OwnerNr_Name1_2");

            // Since the database does not generate ID, code must set it before insert; a repeated
            // value breaks the key.
            builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");

            // The defaults are SQL Server expressions the database applies only when an insert
            // leaves the column out.
            builder.Property(e => e.Active).IsRequired().HasDefaultValueSql("((1))");

            builder.Property(e => e.GroupId).HasColumnName("GroupID");

            builder.Property(e => e.Name1).IsRequired().HasMaxLength(30);

            builder.Property(e => e.Name2).HasMaxLength(30);

            builder.Property(e => e.Pos).HasDefaultValueSql("((1))");

            builder.Property(e => e.Rem1).HasMaxLength(30);

            builder.Property(e => e.Rem2).HasMaxLength(30);

            builder.Property(e => e.UpperGroup).IsRequired().HasDefaultValueSql("((1))");

            // GroupId refers to another row of this same table, so groups form a parent-child
            // tree, with InverseGroupNavigation holding the children.
            builder.HasOne(d => d.GroupNavigation).WithMany(p => p.InverseGroupNavigation)
                .HasForeignKey(d => d.GroupId)
                .HasConstraintName("Reference1");

            // ClientSetNull: deleting an owner makes EF clear OwnerNr on tracked groups only; the
            // constraint itself has no cascade.
            builder.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.Groups)
                .HasForeignKey(d => d.OwnerNr)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("Reference4");

        }
    }
}
