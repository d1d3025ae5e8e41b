/*
 * Maps NoteTool as a one-to-one dependent whose key Nr is also the foreign key to NrNavigation,
 * under constraint FK_NoteTools_Tools.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NoteToolConfiguration : IEntityTypeConfiguration<NoteTool>
{
    public void Configure(EntityTypeBuilder<NoteTool> builder)
    {
        builder.HasKey(e => e.Nr);

        // Nr is never generated, so set it to the principal's Nr before saving.
        builder.Property(e => e.Nr).ValueGeneratedNever();

        builder.HasOne(d => d.NrNavigation).WithOne(p => p.NoteTool)
           .HasForeignKey<NoteTool>(d => d.Nr)
           .HasConstraintName("FK_NoteTools_Tools");
    }
}
