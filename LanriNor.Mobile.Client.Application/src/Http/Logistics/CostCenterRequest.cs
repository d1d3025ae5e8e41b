/*
 * Immutable cost center request with a number, account type number, optional caption and site
 * number; the constructor requires all four, init properties allow overrides in initializers or
 * with-expressions, and Deconstruct returns them in constructor order.
 */
namespace LanriNor.Mobile.Client.Application.Http.Logistics;

public record CostCenterRequest
{
    
    private readonly int nr;
    private readonly int accountType;
    private readonly string? caption;
    private readonly int siteNr;

    #region Constructors
    public CostCenterRequest(int Nr, int AccountTypeNr, string? Caption, int SiteNr)
    {
        nr = Nr;
        // The AccountTypeNr argument is kept in the accountType field, which both AccountTypeNr
        // accessors use.
        accountType = AccountTypeNr;
        caption = Caption;
        siteNr = SiteNr;
    }

    #endregion

    #region Properties
    public int Nr
    {
        get => nr;
        init => nr = value;
    }
    public int AccountTypeNr
    {
        get => accountType;
        init => accountType = value;
    }

    public string? Caption
    {
        get => caption;
        init => caption = value;
    }

    public int SiteNr
    {
        get => siteNr;
        init => siteNr = value;
    }
    #endregion

    #region Deconstructor
    public void Deconstruct(out int Nr, out int AccountTypeNr, out string? Caption, out int SiteNr)
    {
        Nr = this.Nr;
        AccountTypeNr = this.AccountTypeNr;
        Caption = this.Caption;
        SiteNr = this.SiteNr;
    }
    #endregion

}
