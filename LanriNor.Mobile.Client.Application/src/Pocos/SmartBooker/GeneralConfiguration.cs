using System.Collections.Generic;

namespace LanriNor.Mobile.Client.Application.Pocos.SmartBooker;

public class GeneralConfiguration
{
    /// <summary>
    /// Holds one cost-centre entry per site. An empty list means no site-specific cost centres are
    /// configured.
    /// </summary>
    public List<CostCenterConfig> SiteCostCenterConfig { get; set; } = [];

    /// <summary>
    /// Sounds and Timeout get defaults here, so a configuration without these values still has a
    /// sound set and a 120 second timeout.
    /// </summary>
    public GeneralConfiguration()
    {
        Sounds = new SoundConfig();
        Timeout = 120; // Timeout default 120 sec
    }

    /// <summary>
    /// Aktiviert im Warenausgang den kompletten Transact von einer kompletten Werkzeugliste oder einer Baugruppe.
    /// </summary>
    public bool EnableOneAssemblyOrToolListTransact { get; set; }

    /// <summary>
    /// Aktiviert den Up Button für ein Automatische hochzählen der Anzahl wenn das Werkzeug aktuell eingescant ist
    /// </summary>
    public bool EnableAllowAutoIncrease { get; set; }

    /// <summary>
    /// Für den Unlock muss immer ein Anmelder gewählt werden (Klammerung im Menü Allgemein)
    /// </summary>
    public bool RequireSelectUser { get; set; }

    /// <summary>
    /// Timeout in sec for a complete Transact way from scan to end
    /// </summary>
    public int Timeout { get; set; }

    /// <summary>
    /// Soundkonfiguration
    /// </summary>
    public SoundConfig Sounds { get; set; }

    public bool NoSound { get; set; }
}

/// <summary>
/// Cost-centre numbers used for bookings at one site. CostCenterIFH is read together with the
/// EnableIFH flag.
/// </summary>
public class CostCenterConfig
{
    public int SiteNr { get; set; }
    public int CostCenterSpent { get; set; }
    public int CostCenterScrap { get; set; }
    public int CostCenterToolStore { get; set; }
    public int CostCenterRackStore { get; set; }
    public int CostCenterInspection { get; set; }
    public int CostCenterNotBookable { get; set; }
    public bool EnableIFH { get; set; }
    public int CostCenterIFH { get; set; }
}

/// <summary>
/// The first two events default to 0 and the other four to 1, so only the denial, error, not-booked
/// and low-stock sounds are set by default.
/// </summary>
public class SoundConfig
{
    /// <summary>
    /// Löst ein Soundevent aus wenn die eingescannte Adresse zu einer Person gehört.
    /// </summary>
    public int EventSoundEntryAccepted { get; set; }

    /// <summary>
    /// Löst ein Soundevent aus wenn die Buchung in LanriNor erfolgreich hinterlegt wurde.
    /// </summary>
    public int EventSoundBookingDone { get; set; }

    /// <summary>
    /// Löst ein Soundevent aus wenn die eingescannte Adresse in LanriNor nicht registriert ist.
    /// </summary>
    public int EventSoundEntryDenied { get; set; } = 1;

    /// <summary>
    /// Löst ein Soundevent aus wenn in der Querverbindung ein Fehler geworfen wird.
    /// </summary>
    public int EventSoundError { get; set; } = 1;

    /// <summary>
    /// Löst ein Soundevent aus wenn ein Artikel nicht in LanriNor bekannt ist.
    /// </summary>
    public int EventSoundNotBooked { get; set; } = 1;

    /// <summary>
    /// Löst ein Soundevent aus wenn ein Artikel unter die Sicherheitsbestand fällt.
    /// </summary>
    public int EventSoundBelowMiniumInventory { get; set; } = 1;
}
