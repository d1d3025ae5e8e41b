/*
 * Gives EF Core design-time tools such as migrations a WTRmpDbContext bound to a fixed LocalDB
 * database, without starting the application host.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence;

public class ApplicationContextDbFactory : IDesignTimeDbContextFactory<WTRmpDbContext>
{
    WTRmpDbContext IDesignTimeDbContextFactory<WTRmpDbContext>.CreateDbContext(string[] args)
    {
        DbContextOptionsBuilder<WTRmpDbContext> builder = new();

        // The args array is ignored, so every design-time run targets this same connection.
        builder.UseSqlServer("Server = (localdb)\\mssqllocaldb; Database=Design");

        return new WTRmpDbContext(builder.Options);
    }
}
