/*
 * Maps Part to its table: the caller assigns Id, many properties are renamed to legacy column
 * names or given size limits, and a Part refers to a group, mask, owner, picture, wear part, user
 * class, sense, spin direction and a set of match entries. Links configured with ClientSetNull
 * never cascade in the database. Links without OnDelete take EF Core's default, which depends on
 * whether their foreign key property is nullable.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class PartConfiguration : IEntityTypeConfiguration<Part>
{
    public void Configure(EntityTypeBuilder<Part> builder)
    {
        builder.HasKey(e => e.Id);

        // ValueGeneratedNever makes EF send the Id the caller set instead of expecting the
        // database to create one, so each new Part needs a unique Id before SaveChanges; two new
        // parts with the same Id fail to insert.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.Descript).HasMaxLength(50);
        builder.Property(e => e.Design).HasMaxLength(50);
        // The datetime column type keeps the table's existing type; it stores time in steps of
        // about 3 ms, so finer sub-second values are rounded on save. Umdate is mapped the same
        // way.
        builder.Property(e => e.Gdate).HasColumnType("datetime").HasColumnName("GDate");
        builder.Property(e => e.GroupId).HasColumnName("GroupID");
        builder.Property(e => e.Gsign).HasMaxLength(50).HasColumnName("GSign");
        builder.Property(e => e.InfoLink).HasMaxLength(255);
        builder.Property(e => e.InfoLink1).HasMaxLength(255);
        builder.Property(e => e.InfoLink2).HasMaxLength(255);
        builder.Property(e => e.InfoLink3).HasMaxLength(255);
        // KeyWord allows only 12 characters, shorter than the other text columns; EF does not
        // truncate, so longer values are rejected by the database on save.
        builder.Property(e => e.KeyWord).HasMaxLength(12);
        builder.Property(e => e.Mid).HasMaxLength(50).HasColumnName("MID");
        builder.Property(e => e.PartPicId).HasColumnName("PartPicID");
        builder.Property(e => e.Sort).HasMaxLength(25);
        builder.Property(e => e.Uclass).HasColumnName("UClass");
        builder.Property(e => e.Uid).HasMaxLength(50).HasColumnName("UID");
        builder.Property(e => e.Umdate).HasColumnType("datetime").HasColumnName("UMDate");
        builder.Property(e => e.Unr).HasColumnName("UNr");

        // ClientSetNull: deleting a group does not cascade in the database, and EF nulls GroupId
        // only on Parts it is tracking. The mask, Cmode/Mmode match, owner, sense and wear part
        // links behave the same way.
        builder.HasOne(d => d.Group).WithMany(p => p.Parts)
            .HasForeignKey(d => d.GroupId)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.MaskNrNavigation).WithMany(p => p.Parts)
            .HasForeignKey(d => d.MaskNr)
            .OnDelete(DeleteBehavior.ClientSetNull);

        // No OnDelete is set here, nor on the other Match C/M links, PartPic, SpinDir or Uclass,
        // so EF Core's default applies: Cascade if the key property is non-nullable, ClientSetNull
        // if it is nullable.
        builder.HasOne(d => d.MatchC1Navigation).WithMany(p => p.PartMatchC1Navigations)
            .HasForeignKey(d => d.MatchC1);

        // Each match key has its own inverse collection, so EF keeps the C1, C2 and C3 links apart
        // even if they point at the same principal type.
        builder.HasOne(d => d.MatchC2Navigation).WithMany(p => p.PartMatchC2Navigations)
            .HasForeignKey(d => d.MatchC2);

        builder.HasOne(d => d.MatchC3Navigation).WithMany(p => p.PartMatchC3Navigations)
            .HasForeignKey(d => d.MatchC3);

        builder.HasOne(d => d.MatchM1Navigation).WithMany(p => p.PartMatchM1Navigations)
            .HasForeignKey(d => d.MatchM1);

        builder.HasOne(d => d.MatchCmode1Navigation).WithMany(p => p.PartMatchCmode1Navigations)
            .HasForeignKey(d => d.MatchCmode1)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.MatchCmode2Navigation).WithMany(p => p.PartMatchCmode2Navigations)
            .HasForeignKey(d => d.MatchCmode2)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.MatchCmode3Navigation).WithMany(p => p.PartMatchCmode3Navigations)
            .HasForeignKey(d => d.MatchCmode3)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.MatchMmode1Navigation).WithMany(p => p.PartMatchMmode1Navigations)
            .HasForeignKey(d => d.MatchMmode1)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.Parts)
            .HasForeignKey(d => d.OwnerNr)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.PartPic).WithMany(p => p.Parts)
            .HasForeignKey(d => d.PartPicId);

        builder.HasOne(d => d.SenseNavigation).WithMany(p => p.PartSenseNavigations)
            .HasForeignKey(d => d.Sense)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.SpinDirNavigation).WithMany(p => p.PartSpinDirNavigations)
            .HasForeignKey(d => d.SpinDir);

        builder.HasOne(d => d.UclassNavigation).WithMany(p => p.Parts)
            .HasForeignKey(d => d.Uclass);

        builder.HasOne(d => d.WearPartNavigation).WithMany(p => p.Parts)
            .HasForeignKey(d => d.WearPart)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
