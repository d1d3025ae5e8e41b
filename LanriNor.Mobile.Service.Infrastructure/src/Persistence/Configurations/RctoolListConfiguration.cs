/*
 * Maps the RctoolList entity onto the RCToolLists table for Entity Framework Core. It renames the
 * Id column, caps string lengths, and links each row to a tool list through ToolListsNr and to a
 * from-state and a to-state.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data; 
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations
{
    /// <summary>
    /// Represents the entity configuration for the RctoolList entity.
    /// </summary>
    public class RctoolListConfiguration : IEntityTypeConfiguration<RctoolList>
    {
        /// <summary>
        /// Configures the entity of type RctoolList.
        /// </summary>
        /// <param name="builder">The builder to be used to configure the entity.</param>
        public void Configure(EntityTypeBuilder<RctoolList> builder)
        {
            // With no HasKey call, EF Core picks the key by convention from the Id property, and
            // its constraint keeps the default name.
            builder.ToTable("RCToolLists");

            builder.Property(e => e.Id).HasColumnName("ID");
            builder.Property(e => e.ChangeDate).HasColumnType("datetime");
            builder.Property(e => e.ChangeReason).HasMaxLength(250);
            builder.Property(e => e.Signed).HasMaxLength(100);
            builder.Property(e => e.LanriNorUser).HasMaxLength(50);
            builder.Property(e => e.WindowsUser).HasMaxLength(50);

            // Both links target the state type, so distinct inverse collections and foreign keys
            // keep the from and to relationships apart.
            builder.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RctoolListChangeFromStateNavigations)
                .HasForeignKey(d => d.ChangeFromState)
                .HasConstraintName("RCStatesRCToolListsFrom");

            builder.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RctoolListChangeToStateNavigations)
                .HasForeignKey(d => d.ChangeToState)
                .HasConstraintName("RCStatesRCToolListsTo");

            // ToolListsNr is the foreign key to the tool list, which exposes its rows as
            // RctoolLists.
            builder.HasOne(d => d.ToolListsNrNavigation).WithMany(p => p.RctoolLists)
                .HasForeignKey(d => d.ToolListsNr)
                .HasConstraintName("ToolListsRCToolLists");
        }
    }
}
