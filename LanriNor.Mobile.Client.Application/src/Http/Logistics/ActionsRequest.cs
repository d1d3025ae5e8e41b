/*
 * Carries an optional start and end date for an actions request; both default to null and can be
 * set by constructor or initializer, never changed afterwards.
 */
using System;

namespace LanriNor.Mobile.Client.Application.Http.Logistics;

public record ActionsRequest
{
    
    private readonly DateTime? dateStart;
    private readonly DateTime? dateEnd;

    #region Constructors
    public ActionsRequest(DateTime? DateStart = null, DateTime? DateEnd = null)
    {
        dateStart = DateStart;
        dateEnd = DateEnd;
    }

    #endregion

    #region Properties
    public DateTime? DateStart
    {
        get => dateStart;
        init => dateStart = value;
    }
    public DateTime? DateEnd
    {
        get => dateEnd;
        init => dateEnd = value;
    }
    #endregion

    #region Deconstructor
    /// <summary>
    /// Returns values in constructor order, so positional deconstruction matches.
    /// </summary>
    public void Deconstruct(out DateTime? DateStart, out DateTime? DateEnd)
    {
        DateStart = this.DateStart;
        DateEnd = this.DateEnd;
    }
    #endregion

}
