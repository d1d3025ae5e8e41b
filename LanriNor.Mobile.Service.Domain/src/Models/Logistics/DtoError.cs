/*
 * Transaction error of kind DtoError carrying a message, convertible to and from string.
 */
namespace LanriNor.Mobile.Service.Domain.Models.Logistics;

public sealed class DtoError : TransactError
{
    public DtoError(string value) : base(TransactErrorType.DtoError)
    {
        StringValue = value;
    }
    
    public string StringValue { get; }
    
    public static implicit operator string(DtoError te) =>
        te.StringValue;

    public static implicit operator DtoError(string value) => new(value);

    /// <summary>
    /// Equal only if the base check passes and the other is a DtoError whose text matches
    /// ordinally.
    /// </summary>
    public override bool Equals(TransactError? obj)
    {
        return base.Equals(obj) && obj is DtoError other && other.StringValue == StringValue;
    }
}
