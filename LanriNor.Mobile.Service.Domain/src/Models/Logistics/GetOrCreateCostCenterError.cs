/*
 * Transaction error of kind GetOrCreateCostCenterError that holds the exception raised, with
 * implicit conversions both ways.
 */
using System;

namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class GetOrCreateCostCenterError : TransactError
{
    public GetOrCreateCostCenterError(Exception value) : base(TransactErrorType.GetOrCreateCostCenterError)
    {
        Exception = value;
    }
    
    public Exception Exception { get; }
    
    public static implicit operator Exception(GetOrCreateCostCenterError te) =>
        te.Exception;

    public static implicit operator GetOrCreateCostCenterError(Exception value) => new(value);

    public override bool Equals(TransactError? obj)
    {
        // Exceptions compare by reference, so two wrappers of different exception objects with
        // identical messages are unequal.
        return base.Equals(obj) && obj is GetOrCreateCostCenterError other && other.Exception == Exception;
    }
}
