/*
 * Manages a three-level hierarchy stored through the WTDataDbContext: group 1 rows own group 2
 * rows through ClassGroup1Nr, and group 2 rows own classes through ClassGroup2Nr. Each create and
 * update first checks for a case-insensitive name clash within its own table and returns an
 * ErrorOr Conflict instead of throwing. Updates and deletes find their row by Nr and return
 * NotFound when it is absent. Deleting a parent also stages the removal of its descendants, so a
 * single SaveChangesAsync commits the whole cascade.
 */
using ErrorOr;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared.Domain.Dtos.Classes;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
namespace LanriNor.Mobile.Service.Infrastructure.Services;
internal class ClassService : InfrastructureBase, IClassService
{
	/// <summary>
	/// This context is shared by every method; tracked changes reach the database only when
	/// SaveChangesAsync runs.
	/// </summary>
	private readonly WTDataDbContext _wtData;
	/// <summary>
	/// Initializes a new instance of the <see cref="ClassService"/> class.
	/// </summary>
	public ClassService(ILogger<ClassService> logger, WTDataDbContext wtData) : base(logger) => _wtData = wtData;
	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> CreateClassGroup1Async(ClassGroups1Dto classGroups1Dto, CancellationToken cancellationToken = default)
	{
		// Both sides are lowercased, so "Math" and "math" clash. The check spans the whole table,
		// not just one parent's children.
		if ((await _wtData.ClassGroups1s.Where(x => x.Name.ToLower() == classGroups1Dto.Name.ToLower()).ToListAsync(cancellationToken)).Count > 0)
			return Error.Conflict("General.Conflict", $"Class group 1 with name {classGroups1Dto.Name} already exists.");
		var classGroups1 = new ClassGroups1()
		{
			Name = classGroups1Dto.Name
		};
		_ = _wtData.ClassGroups1s.Add(classGroups1);
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Created;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Updated>> UpdateClassGroup1Async(ClassGroups1Dto classGroups1Dto, CancellationToken cancellationToken = default)
	{
		// Excluding the row's own Nr lets a row keep or recase its own name; renaming Nr 5 from
		// "Algebra" to "algebra" finds no other match and passes.
		if ((await _wtData.ClassGroups1s.Where(x => x.Nr != classGroups1Dto.Nr && x.Name.ToLower() == classGroups1Dto.Name.ToLower()).ToListAsync(cancellationToken)).Count > 0)
			return Error.Conflict("General.Conflict", $"Class group 1 with name {classGroups1Dto.Name} already exists.");
		// The conflict check runs before this lookup, so an unknown Nr whose name is already taken
		// returns Conflict, not NotFound.
		var classGroup1 = await _wtData.ClassGroups1s.FirstOrDefaultAsync(x => x.Nr == classGroups1Dto.Nr, cancellationToken);
		if (classGroup1 is null) return Error.NotFound("General.NotFound", $"Class group 1 with id {classGroups1Dto.Nr} not found.");
		// Only Name is copied; the entity is tracked from the lookup, so saving writes the change
		// without an explicit Update call.
		classGroup1.Name = classGroups1Dto.Name;
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Updated;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Deleted>> DeleteClassGroup1Async(int id, CancellationToken cancellationToken = default)
	{
		var cg = await _wtData.ClassGroups1s.FirstOrDefaultAsync(x => x.Nr == id, cancellationToken);
		if (cg is null) return Error.NotFound("General.NotFound", $"Class group 1 with id {id} not found.");
		// The child group 2 Nrs are collected first because they are needed to find the grandchild
		// classes below them.
		var classes2 = await _wtData.ClassGroups2s.Where(x => x.ClassGroup1Nr == id).Select(x => x.Nr).ToListAsync(cancellationToken);
		var class2Nrs = classes2;
		_wtData.Remove(cg);
		// RemoveRange runs the query and marks every matching group 2 row as deleted. An empty Nr
		// list matches nothing, so a childless group 1 deletes only itself.
		_wtData.ClassGroups2s.RemoveRange(_wtData.ClassGroups2s.Where(x => class2Nrs.Contains(x.Nr)));
		// Classes are matched through their group 2 parent, which removes the grandchildren of the
		// deleted group 1.
		_wtData.Classes.RemoveRange(_wtData.Classes.Where(x => class2Nrs.Contains(x.ClassGroup2Nr)));
		// The parent, children and grandchildren staged above are all written by this one save.
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Deleted;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> CreateClassGroup2Async(ClassGroups2Dto classGroups2Dto, CancellationToken cancellationToken = default)
	{
		if ((await _wtData.ClassGroups2s.Where(x => x.Name.ToLower() == classGroups2Dto.Name.ToLower()).ToListAsync(cancellationToken)).Count > 0)
			return Error.Conflict("General.Conflict", $"Class group 2 with name {classGroups2Dto.Name} already exists.");
		// ClassGroup1Nr is taken from the DTO as given; this method does not look up the parent
		// row.
		var classGroups2 = new ClassGroups2()
		{
			Name = classGroups2Dto.Name,
			ClassGroup1Nr = classGroups2Dto.ClassGroup1Nr
		};
		_ = _wtData.ClassGroups2s.Add(classGroups2);
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Created;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Updated>> UpdateClassGroup2Async(ClassGroups2Dto classGroups2Dto, CancellationToken cancellationToken = default)
	{
		if ((await _wtData.ClassGroups2s.Where(x => x.Nr != classGroups2Dto.Nr && x.Name.ToLower() == classGroups2Dto.Name.ToLower()).ToListAsync(cancellationToken)).Count > 0)
			return Error.Conflict("General.Conflict", $"Class group 2 with name {classGroups2Dto.Name} already exists.");
		var classGroup2 = await _wtData.ClassGroups2s.FirstOrDefaultAsync(x => x.Nr == classGroups2Dto.Nr, cancellationToken);
		if (classGroup2 is null) return Error.NotFound("General.NotFound", $"Class group 2 with id {classGroups2Dto.Nr} not found.");
		// Only Name is applied, so the ClassGroup1Nr in the DTO does not move the group under
		// another parent.
		classGroup2.Name = classGroups2Dto.Name;
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Updated;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Deleted>> DeleteClassGroup2Async(int id, CancellationToken cancellationToken = default)
	{
		var cg = await _wtData.ClassGroups2s.FirstOrDefaultAsync(x => x.Nr == id, cancellationToken);
		if (cg is null) return Error.NotFound("General.NotFound", $"Class group 2 with id {id} not found.");
		_wtData.Remove(cg);
		// The classes under this group 2 are marked for deletion along with it and written by the
		// same save.
		_wtData.Classes.RemoveRange(_wtData.Classes.Where(x => x.ClassGroup2Nr == id));
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Deleted;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Created>> CreateClassAsync(ClassDto classDto, CancellationToken cancellationToken = default)
	{
		// Class names use the same lowercase, table-wide uniqueness rule as both group tables.
		if ((await _wtData.Classes.Where(x => x.Name.ToLower() == classDto.Name.ToLower()).ToListAsync(cancellationToken)).Count > 0)
			return Error.Conflict("General.Conflict", $"Class with name {classDto.Name} already exists.");
		var c = new Class()
		{
			Name = classDto.Name,
			ClassGroup2Nr = classDto.ClassGroup2Nr
		};
		_ = _wtData.Classes.Add(c);
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Created;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Updated>> UpdateClassAsync(ClassDto classDto, CancellationToken cancellationToken = default)
	{
		if ((await _wtData.Classes.Where(x => x.Nr != classDto.Nr && x.Name.ToLower() == classDto.Name.ToLower()).ToListAsync(cancellationToken)).Count > 0)
			return Error.Conflict("General.Conflict", $"Class with name {classDto.Name} already exists.");
		var c = await _wtData.Classes.FirstOrDefaultAsync(x => x.Nr == classDto.Nr, cancellationToken);
		if (c is null) return Error.NotFound("General.NotFound", $"Class with id {classDto.Nr} not found.");
		// Only Name changes; a ClassGroup2Nr in the DTO is not applied.
		c.Name = classDto.Name;
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Updated;
	}
	/// <inheritdoc/>
	public async Task<ErrorOr<Deleted>> DeleteClassAsync(int id, CancellationToken cancellationToken = default)
	{
		var c = await _wtData.Classes.FirstOrDefaultAsync(x => x.Nr == id, cancellationToken);
		if (c is null) return Error.NotFound("General.NotFound", $"Class with id {id} not found.");
		// A class has no children in this hierarchy, so only its own row is removed.
		_ = _wtData.Remove(c);
		_ = await _wtData.SaveChangesAsync(cancellationToken);
		return Result.Deleted;
	}
}
