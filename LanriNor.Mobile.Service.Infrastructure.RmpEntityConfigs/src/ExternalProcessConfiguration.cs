/*
 * Maps ExternalProcess to the ExternalProcesses table with Id as key. The process name, executable
 * file and three launch flags are marked as required columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs;

public class ExternalProcessConfiguration : IEntityTypeConfiguration<ExternalProcess>
{
    public void Configure(EntityTypeBuilder<ExternalProcess> builder)
    {
        builder.ToTable("ExternalProcesses");

        builder.HasKey(e => e.Id);

        builder.Property(e => e.ProcessName)
            .IsRequired();
        
        builder.Property(e => e.ExecutableFile)
            .IsRequired();

        // For these flag properties, IsRequired makes the columns NOT NULL, so every row stores an
        // explicit true or false.
        builder.Property(e => e.UseShellExecute)
            .IsRequired();

        builder.Property(e => e.HideWindow)
            .IsRequired();
        
        builder.Property(e => e.IsDisabled)
            .IsRequired();
    }
}
