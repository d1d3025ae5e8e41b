/*
 * Maps UserData to the UserDatas table keyed by Id and requires both timestamp columns, so every
 * row carries a creation and an update time.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs;

public class UserDataConfiguration : IEntityTypeConfiguration<UserData>
{
    public void Configure(EntityTypeBuilder<UserData> builder)
    {
        //Maps to the UserDatas table
        builder.ToTable("UserDatas");
        
        //Primary Key
        builder.HasKey(e => e.Id);
        
        //Properties
        builder.Property(e => e.CreatedTime)
            .IsRequired();

        // The update time is required from the first insert on, so new rows must set it too.
        builder.Property(e => e.UpdatedTime)
            .IsRequired();
        
    }
}
