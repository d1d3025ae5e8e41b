/*
 * Maps NoteToolList as a one-to-one dependent whose key Nr is also the foreign key to
 * NrNavigation, under constraint FK_NoteToolLists_ToolLists.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NoteToolListConfiguration : IEntityTypeConfiguration<NoteToolList>
{
    public void Configure(EntityTypeBuilder<NoteToolList> builder)
    {
        builder.HasKey(e => e.Nr);

        // Nr is never generated, so set it to the principal's Nr before saving.
        builder.Property(e => e.Nr).ValueGeneratedNever();

        builder.HasOne(d => d.NrNavigation).WithOne(p => p.NoteToolList)
            .HasForeignKey<NoteToolList>(d => d.Nr)
            .HasConstraintName("FK_NoteToolLists_ToolLists");
    }
}
