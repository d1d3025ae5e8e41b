/*
 * Transaction error of kind ReceiveFailed holding a text reason; a plain string converts
 * implicitly into a new instance and back.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class ReceiveFailed : TransactError
{
    public ReceiveFailed(string value) : base(TransactErrorType.ReceiveFailed)
    {
        StringValue = value;
    }
    
    public string StringValue { get; }
    
    public static implicit operator string(ReceiveFailed te) =>
        te.StringValue;

    public static implicit operator ReceiveFailed(string value) => new(value);

    public override bool Equals(TransactError? obj)
    {
        // The text match is ordinal and case-sensitive.
        return base.Equals(obj) && obj is ReceiveFailed other && other.StringValue == StringValue;
    }
}
