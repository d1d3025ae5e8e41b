/*
 * Maps NoteNcfolder as a one-to-one extension of another row: its key Nr is also the foreign key
 * to its principal, so a note shares its principal's number.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NoteNcfolderConfiguration : IEntityTypeConfiguration<NoteNcfolder>
{
    public void Configure(EntityTypeBuilder<NoteNcfolder> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NoteNCFolders");

        // The database never generates Nr, so it must be set from the principal before saving.
        builder.Property(e => e.Nr).ValueGeneratedNever();

        builder.HasOne(d => d.NrNavigation).WithOne(p => p.NoteNcfolder)
            .HasForeignKey<NoteNcfolder>(d => d.Nr)
            .HasConstraintName("FK_NoteNCFolders_NCFolders");
    }
}
