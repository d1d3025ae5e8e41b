/*
 * Maps the Rctool entity onto the RCTools table for Entity Framework Core. It fixes the key and
 * column names, caps string lengths, and links each row to a tool through ToolsNr and to a
 * from-state and a to-state.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data; 
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations
{
    /// <summary>
    /// Represents the entity configuration for the Rctool entity.
    /// </summary>
    public class RctoolConfiguration : IEntityTypeConfiguration<Rctool>
    {
        /// <summary>
        /// Configures the entity of type Rctool.
        /// </summary>
        /// <param name="builder">The builder to be used to configure the entity.</param>
        public void Configure(EntityTypeBuilder<Rctool> builder)
        {
            // The key constraint gets an explicit name rather than the EF Core generated one.
            builder.HasKey(e => e.Id).HasName("Index_1E1DCC05_C216_4306");

            builder.ToTable("RCTools");

            // The column is spelled ID in the table, so the Id property must be mapped to it by
            // name.
            builder.Property(e => e.Id).HasColumnName("ID");
            builder.Property(e => e.ChangeDate).HasColumnType("datetime");
            builder.Property(e => e.ChangeReason).HasMaxLength(250);
            builder.Property(e => e.Signed).HasMaxLength(100);
            builder.Property(e => e.LanriNorUser).HasMaxLength(50);
            builder.Property(e => e.WindowsUser).HasMaxLength(50);

            // Two relationships point to the same state type, so each declares its own inverse
            // collection to keep the from and to links separate.
            builder.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RctoolChangeFromStateNavigations)
                .HasForeignKey(d => d.ChangeFromState)
                .HasConstraintName("RCStatesRCToolsFrom");

            builder.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RctoolChangeToStateNavigations)
                .HasForeignKey(d => d.ChangeToState)
                .HasConstraintName("RCStatesRCToolsTo");

            // ToolsNr is the foreign key to the tool, which lists its Rctool rows in Rctools.
            builder.HasOne(d => d.ToolsNrNavigation).WithMany(p => p.Rctools)
                .HasForeignKey(d => d.ToolsNr)
                .HasConstraintName("ToolsRCTools");
        }
    }
}
