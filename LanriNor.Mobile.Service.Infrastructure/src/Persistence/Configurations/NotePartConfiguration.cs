/*
 * Maps NotePart as a one-to-one dependent whose key Nr is also the foreign key to NrNavigation,
 * under constraint FK_NoteParts_Parts.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NotePartConfiguration : IEntityTypeConfiguration<NotePart>
{
    public void Configure(EntityTypeBuilder<NotePart> builder)
    {
        builder.HasKey(e => e.Nr);

        // Nr is never generated, so set it to the principal's Nr before saving.
        builder.Property(e => e.Nr).ValueGeneratedNever();

        builder.HasOne(d => d.NrNavigation).WithOne(p => p.NotePart)
           .HasForeignKey<NotePart>(d => d.Nr)
           .HasConstraintName("FK_NoteParts_Parts");
    }
}
