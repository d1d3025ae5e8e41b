/*
 * Creates tool lists, adds tools and parts to them, and edits tool entries through the EF Core
 * context. ToolLists1 holds the list headers, ToolLists the tool entries and ToolListAddOns the
 * part entries. Each add method first checks that the list exists, then that the referenced tool
 * or part exists, and then that it is not already in the list. It then gives the new entry the
 * next free position and saves. These checks report failures as ErrorOr errors.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

using ErrorOr;

using LanriNor.Mobile.Shared.Domain.Dtos.ToolList;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Persistence;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal class ToolListService(
    ILogger<ToolListService> logger,
    WTDataDbContext wtData) : InfrastructureBase(logger), IToolListService
{
    /// <summary>
    /// Each method calls SaveChangesAsync itself, so every call commits only its own changes.
    /// </summary>
    private readonly WTDataDbContext _wtData = wtData;

    public async Task<ErrorOr<Created>> CreateToolListAsync(CreateToolListDto dto, CancellationToken cancellationToken = default)
    {
        // Check if already exists
        if (await _wtData.ToolLists1.AnyAsync(x => x.Ident.ToLower() == dto.Ident.ToLower(), cancellationToken))
        {
            return Error.Conflict(code: "General.Conflict", description: $"Tool list with ident '{dto.Ident}' already exists.");
        }

        // A null description is stored as an empty string.
        var toolList = new Shared.Domain.Entities.Data.ToolLists
        {
            Ident = dto.Ident,
            Descript = dto.Descript ?? string.Empty,
            MachineNr = dto.MachineNr
        };

        _wtData.ToolLists1.Add(toolList);
        await _wtData.SaveChangesAsync(cancellationToken);

        return Result.Created;
    }

    /// <summary>
    /// The checks run in order and the first one that fails returns, so an unknown list is reported
    /// even when the tool is also unknown.
    /// </summary>
    public async Task<ErrorOr<Created>> AddToolToListAsync(AddToolToListDto dto, CancellationToken cancellationToken = default)
    {
        // Verify ToolList exists
        if (!await _wtData.ToolLists1.AnyAsync(x => x.Nr == dto.ToolListNr, cancellationToken))
        {
            return Error.NotFound(code: "General.NotFound", description: $"Tool list with Nr {dto.ToolListNr} not found.");
        }

        // Verify Tool exists
        if (!await _wtData.Tools.AnyAsync(x => x.Nr == dto.ToolNr, cancellationToken))
        {
            return Error.NotFound(code: "General.NotFound", description: $"Tool with Nr {dto.ToolNr} not found.");
        }

        // Check if tool is already in the list
        if (await _wtData.ToolLists.AnyAsync(x => x.ToolListNr == dto.ToolListNr && x.ToolNr == dto.ToolNr, cancellationToken))
        {
            return Error.Conflict(code: "General.Conflict", description: $"Tool {dto.ToolNr} is already in tool list {dto.ToolListNr}.");
        }

        // Positions start at 1 and follow the highest existing one, so gaps are not filled:
        // entries at 1, 2 and 5 give 6.
        var nextPos = (short)1;
        // The Any check keeps MaxAsync from running on a list with no entries, so an empty list
        // keeps position 1.
        if (await _wtData.ToolLists.AnyAsync(x => x.ToolListNr == dto.ToolListNr, cancellationToken))
        {
            var maxPos = await _wtData.ToolLists.Where(x => x.ToolListNr == dto.ToolListNr).MaxAsync(x => x.Pos, cancellationToken);
            // The sum is cast back to short; in an unchecked context a maximum of 32767 becomes
            // -32768.
            nextPos = (short)(maxPos + 1);
        }

        var toolListEntry = new Shared.Domain.Entities.Data.ToolList
        {
            ToolListNr = dto.ToolListNr,
            ToolNr = dto.ToolNr,
            Pos = nextPos
        };

        _wtData.ToolLists.Add(toolListEntry);
        await _wtData.SaveChangesAsync(cancellationToken);

        return Result.Created;
    }

    /// <summary>
    /// Follows the same order of checks as AddToolToListAsync, but matches parts by ApartId in
    /// ToolListAddOns.
    /// </summary>
    public async Task<ErrorOr<Created>> AddComponentToListAsync(AddComponentToListDto dto, CancellationToken cancellationToken = default)
    {
        // Verify ToolList exists
        if (!await _wtData.ToolLists1.AnyAsync(x => x.Nr == dto.ToolListNr, cancellationToken))
        {
            return Error.NotFound(code: "General.NotFound", description: $"Tool list with Nr {dto.ToolListNr} not found.");
        }

        // Verify Part exists
        if (!await _wtData.Parts.AnyAsync(x => x.Id == dto.ApartId, cancellationToken))
        {
            return Error.NotFound(code: "General.NotFound", description: $"Part with Id {dto.ApartId} not found.");
        }

        // Check if part is already in the list
        if (await _wtData.ToolListAddOns.AnyAsync(x => x.ToolListNr == dto.ToolListNr && x.ApartId == dto.ApartId, cancellationToken))
        {
            return Error.Conflict(code: "General.Conflict", description: $"Part {dto.ApartId} is already in tool list {dto.ToolListNr}.");
        }

        // Part positions are counted apart from tool positions: a list with tools at 1 to 3 and no
        // parts gives its first part position 1.
        var nextPos = (short)1;
        if (await _wtData.ToolListAddOns.AnyAsync(x => x.ToolListNr == dto.ToolListNr, cancellationToken))
        {
            var maxPos = await _wtData.ToolListAddOns.Where(x => x.ToolListNr == dto.ToolListNr).MaxAsync(x => x.Pos, cancellationToken);
            nextPos = (short)(maxPos + 1);
        }

        var addOnEntry = new Shared.Domain.Entities.Data.ToolListAddOn
        {
            ToolListNr = dto.ToolListNr,
            ApartId = dto.ApartId,
            Pos = nextPos,
            Nbr = 1 // Default to 1
        };

        _wtData.ToolListAddOns.Add(addOnEntry);
        await _wtData.SaveChangesAsync(cancellationToken);

        return Result.Created;
    }

    /// <summary>
    /// Looks the entry up by its own Nr, not by the list number, and overwrites every listed field
    /// from the dto. Position, list and tool links stay unchanged.
    /// </summary>
    public async Task<ErrorOr<Updated>> UpdateToolListItemAsync(UpdateToolListItemDto dto, CancellationToken cancellationToken = default)
    {
        var item = await _wtData.ToolLists.FirstOrDefaultAsync(x => x.Nr == dto.Nr, cancellationToken);
        if (item == null)
        {
            return Error.NotFound(code: "General.NotFound", description: $"ToolList item with Nr {dto.Nr} not found.");
        }

        item.T = dto.T;
        item.D = dto.D;
        item.H = dto.H;
        item.D2 = dto.D2;
        item.H2 = dto.H2;
        item.D3 = dto.D3;
        item.H3 = dto.H3;
        item.S = dto.S;
        item.Time = dto.Time;
        item.OperatingTime = dto.OperatingTime;
        item.ToolQuantity = dto.ToolQuantity;
        item.Size = dto.Size;
        item.Revolver = dto.Revolver;
        item.Station = dto.Station;
        item.Orientation = dto.Orientation;
        item.Speed = dto.Speed;
        item.Feed = dto.Feed;
        // Null remark and how-to texts are stored as empty strings.
        item.Rem = dto.Rem ?? string.Empty;
        item.How = dto.How ?? string.Empty;

        // The entity was loaded tracked, so SaveChangesAsync writes the assigned fields without an
        // explicit Update call.
        await _wtData.SaveChangesAsync(cancellationToken);

        return Result.Updated;
    }
}
