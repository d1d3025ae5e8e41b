using System.Diagnostics.CodeAnalysis;
using LanriNor.Mobile.Service.Domain.Models.CostCenters;
using LanriNor.Mobile.Service.Domain.Models.Logistics;

namespace LanriNor.Mobile.Service.Domain.Models.Actions;

/// <remarks>
/// Warning because we the names were forced to be in english by the specifications
/// even though in C# practices more descriptive names are required.
/// </remarks>
[SuppressMessage("Naming", "CA1720:Identifier contains type name", Justification = "Specification requires naming convention")]
public record Action(
	int? Nr,
	Tid TID,
	PartNr PartNr,
	ActionType Type,
	CostCenter From,
	CostCenter To,
	DateTime StartDate,
	DateTime? EndDate,
	ActionState State,
	int Value,
	int? Debit,
	string UserName,
	string? Comment,
	int? CommissionNr,
	OrderInfo? OrderInfo);

/// <summary>
/// Shared by Action and UnValidatedAction, so a change here alters both.
/// </summary>
public record OrderInfo(float Price, int AddressNr);

/// <summary>
/// Holds plain numbers where Action holds PartNr and CostCenter, and carries no Nr, dates, State or
/// Debit.
/// </summary>
public record UnValidatedAction(
	Tid TID,
	int PartNr,
	ActionType Type,
	CostCenterNr From,
	CostCenterNr To,
	int Value,
	string UserName,
	string? Comment,
	int? CommissionNr,
	OrderInfo? OrderInfo);
