/*
 * Maps the Rcpart entity onto the RCParts table for Entity Framework Core. It names the key,
 * spells out columns whose database names differ from the properties, caps string lengths, and
 * links each row to a part and to a from-state and a to-state.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data; 
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations
{
    /// <summary>
    /// Represents the entity configuration for the Rcpart entity.
    /// </summary>
    public class RcpartConfiguration : IEntityTypeConfiguration<Rcpart>
    {
        /// <summary>
        /// Configures the entity of type Rcpart.
        /// </summary>
        /// <param name="builder">The builder to be used to configure the entity.</param>
        public void Configure(EntityTypeBuilder<Rcpart> builder)
        {
            // Gives the primary key constraint this explicit name, which EF Core uses in place of
            // the name it would generate.
            builder.HasKey(e => e.Id).HasName("Index_0F36DFAA_A2C6_41A0");

            builder.ToTable("RCParts");

            builder.Property(e => e.Id).HasColumnName("ID");
            // Maps the column to the SQL datetime type instead of the default date mapping.
            builder.Property(e => e.ChangeDate).HasColumnType("datetime");
            builder.Property(e => e.ChangeReason).HasMaxLength(250);
            builder.Property(e => e.PartId).HasColumnName("PartID");
            builder.Property(e => e.PartsMid)
                .HasMaxLength(30)
                .HasColumnName("PartsMID");
            builder.Property(e => e.PartsUid)
                .HasMaxLength(20)
                .HasColumnName("PartsUID");
            builder.Property(e => e.PartsUnr).HasColumnName("PartsUNr");
            builder.Property(e => e.Signed).HasMaxLength(100);
            builder.Property(e => e.LanriNorUser).HasMaxLength(50);
            builder.Property(e => e.WindowsUser).HasMaxLength(50);

            // Both state links target the same principal type, so each one names its own inverse
            // collection and foreign key. Without this pairing, EF Core could not tell the
            // from-link apart from the to-link.
            builder.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RcpartChangeFromStateNavigations)
                .HasForeignKey(d => d.ChangeFromState)
                .HasConstraintName("RCStatesRCPartsFrom");

            builder.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RcpartChangeToStateNavigations)
                .HasForeignKey(d => d.ChangeToState)
                .HasConstraintName("RCStatesRCPartsTo");

            // One part owns many Rcpart rows, joined through PartId.
            builder.HasOne(d => d.Part).WithMany(p => p.Rcparts)
                .HasForeignKey(d => d.PartId)
                .HasConstraintName("PartsRCParts");
        }
    }
}
