using System.Threading;
using ErrorOr;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Http.Tools;
using LanriNor.Mobile.Shared.Domain.Dtos.Classes;
using LanriNor.Mobile.Shared.Domain.Dtos.ToolList;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.Application.Features.RemoteApis;

/// <summary>
/// Contract the app uses to read and edit class groups, parts, tools and tool lists. Reads return
/// ErrorOr, so callers check IsError before touching the value instead of catching exceptions.
/// </summary>
public interface IToolsApi
{
   #region CacheInvalidation

   /// <summary>
   /// Invalidiert den ClassGroups-Cache
   /// </summary>
   void InvalidateClassGroupsCache();

   /// <summary>
   /// Invalidiert den Parts-Cache
   /// </summary>
   void InvalidatePartsCache();

   /// <summary>
   /// Invalidiert den Tools-Cache
   /// </summary>
   void InvalidateToolsCache();

   /// <summary>
   /// Invalidiert alle Listen im Hintergrund im ListCache.
   /// </summary>
   void InvalidateToolListCache();

   #endregion

   #region ClassGroups1

   /// <summary>
   /// Leaving request as null means the call is made without OData options such as filter, sort or
   /// paging.
   /// </summary>
   Task<ErrorOr<ODataResponse<ClassGroups1>>>
      GetClassGroups1sAsync(ODataRequest request = null,
         CancellationToken cancellationToken = default);

   /// <summary>
   /// The returned Created carries no key, so callers that need the new row have to read the list
   /// again.
   /// </summary>
   Task<ErrorOr<Created>> CreateClassGroup1Async(ClassGroups1Dto classGroups1Dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Update and delete calls do not touch the caches; callers clear the matching cache themselves
   /// when they want a fresh list.
   /// </summary>
   Task<ErrorOr<Updated>> UpdateClassGroup1Async(ClassGroups1Dto classGroups1Dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// nr is the number of the group to delete; an ErrorOr error is returned, not thrown, when it
   /// fails.
   /// </summary>
   Task<ErrorOr<Deleted>> DeleteClassGroup1Async(int nr,
      CancellationToken cancellationToken = default);

   #endregion

   #region ClassGroups2

   /// <summary>
   /// Works like level 1, but with ClassGroups2 entities and ClassGroups2Dto as the write model.
   /// </summary>
   Task<ErrorOr<ODataResponse<ClassGroups2>>> GetClassGroups2sAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// The DTO type is separate from the ClassGroups2 type returned by reads, so a loaded entity
   /// cannot be passed back as it is.
   /// </summary>
   Task<ErrorOr<Created>> CreateClassGroup2Async(ClassGroups2Dto classGroups2Dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// The DTO is the only input here, so it has to carry its own key.
   /// </summary>
   Task<ErrorOr<Updated>> UpdateClassGroup2Async(ClassGroups2Dto classGroups2Dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Deletes by number, just like the other group levels.
   /// </summary>
   Task<ErrorOr<Deleted>> DeleteClassGroup2Async(int nr,
      CancellationToken cancellationToken = default);

   #endregion

   #region ClassGroups3

   /// <summary>
   /// Level 3 returns Class and writes ClassDto rather than a ClassGroups3 type; the method names
   /// still use ClassGroup3.
   /// </summary>
   Task<ErrorOr<ODataResponse<Class>>> GetClassGroups3sAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// Takes a ClassDto, matching the Class entity returned by GetClassGroups3sAsync.
   /// </summary>
   Task<ErrorOr<Created>> CreateClassGroup3Async(ClassDto classDto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// As on the other levels, the key travels inside the DTO.
   /// </summary>
   Task<ErrorOr<Updated>> UpdateClassGroup3Async(ClassDto classDto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// nr is the Class number to delete.
   /// </summary>
   Task<ErrorOr<Deleted>> DeleteClassGroup3Async(int nr,
      CancellationToken cancellationToken = default);

   #endregion

   #region Part

   /// <summary>
   /// Ruft eine Liste von Teilen (Part) basierend auf der angegebenen ODataRequest ab.
   /// </summary>
   /// <param name="request">Die OData-Anfrage, die verwendet wird, um die abzurufenden Teile zu filtern und abzufragen.</param>
   /// <param name="cancellationToken">Ein optionaler Abbruchtoken zur Steuerung der Abbruchmöglichkeit der Anfrage.</param>
   /// <returns>Ein Task mit einem ODataResponse, das die Teil-Entitäten enthält.</returns>
   Task<ErrorOr<ODataResponse<Part>>> GetPartsAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft ein spezifisches Teil (Part) anhand der angegebenen ID ab.
   /// </summary>
   /// <param name="id">Die ID des abzurufenden Teils.</param>
   /// <param name="request">Die optionale OData-Anfrage zur weiteren Spezifizierung der Abfrage.</param>
   /// <param name="cancellationToken">Ein optionaler Abbruchtoken zur Steuerung der Abbruchmöglichkeit der Anfrage.</param>
   /// <returns>Ein Task mit einem ErrorOr, der das abgerufene Teil enthält oder einen Fehler anzeigt.</returns>
   Task<ErrorOr<Part>> GetPartsAsync(int id, ODataQueryRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft ein Teilbild basierend auf dem angegebenen Teil-ID ab.
   /// </summary>
   /// <param name="id">Die ID des Teils.</param>
   /// <param name="request">Optionale Anfrage zur Bildschirmvorgabe.</param>
   /// <param name="cancellationToken">Abbruch-Token zur Steuerung des Anfragen-Abbruchs.</param>
   /// <returns>Ein Task mit einem ErrorOr-Objekt, das das Bild als Base64-String oder einen Fehler enthält.</returns>
   Task<ErrorOr<string>> GetPartPicAsync(int id, ToolImageRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft das erste Informationslinkbild für ein Teil ab.
   /// </summary>
   /// <param name="id">Die ID des zu suchenden Teils.</param>
   /// <param name="cancellationToken">Token zum Abbrechen des Vorgangs, falls erforderlich.</param>
   /// <returns>Ein Task mit einem ErrorOr-Objekt, das den Base64-String des Bildes enthält oder ein Fehlerobjekt, falls das Bild nicht gefunden wurde.</returns>
   Task<ErrorOr<string>> GetPartInfoLink1ImageAsync(int id,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft die Subpicture Maske für ein bestimmtes Teil ab.
   /// </summary>
   /// <param name="id">Die ID des Teils, für das die Subpicture Maske abgerufen werden soll.</param>
   /// <param name="cancellationToken">Ein optionaler CancellationToken, um den Prozess zu unterbrechen, falls erforderlich.</param>
   /// <returns>Ein Task mit einem ErrorOr-Objekt, das entweder die abgerufene Subpicture als Base64-String enthält oder eine Fehlermeldung bei einem Problem.</returns>
   Task<ErrorOr<string>> GetPartMaskSubPicAsync(int id,
      CancellationToken cancellationToken = default);

   #endregion

   #region Tool

   /// <summary>
   /// Ruft eine Liste von Werkzeugen (Tools) basierend auf der angegebenen ODataRequest ab.
   /// </summary>
   /// <param name="request">Die OData-Anfrage, die verwendet wird, um die abzurufenden Werkzeuge zu filtern und abzufragen.</param>
   /// <param name="cancellationToken">Ein optionaler Abbruchtoken zur Steuerung der Abbruchmöglichkeit der Anfrage.</param>
   /// <returns>Ein Task mit einem ODataResponse, das die Tool-Entitäten enthält.</returns>
   Task<ErrorOr<ODataResponse<Tool>>> GetToolsAsync(ODataRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft ein spezifisches Werkzeug (Tool) anhand der angegebenen ID ab.
   /// </summary>
   /// <param name="id">Die ID des abzurufenden Werkzeugs.</param>
   /// <param name="request">Die optionale OData-Anfrage zur weiteren Spezifizierung der Abfrage.</param>
   /// <param name="cancellationToken">Ein optionaler Abbruchtoken zur Steuerung der Abbruchmöglichkeit der Anfrage.</param>
   /// <returns>Ein Task mit einem ErrorOr, der das abgerufene Werkzeug enthält oder einen Fehler anzeigt.</returns>
   Task<ErrorOr<Tool>> GetToolByIdAsync(int id,
      ODataQueryRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft ein Werkzeugbild basierend auf dem angegebenen Werkzeug-ID ab.
   /// </summary>
   /// <param name="id">Die ID des Werkzeugs.</param>
   /// <param name="request">Optionale Anfrage zur Bildschirmvorgabe.</param>
   /// <param name="cancellationToken">Abbruch-Token zur Steuerung des Anfragen-Abbruchs.</param>
   /// <returns>Ein Task mit einem ErrorOr-Objekt, das das Bild als Base64-String oder einen Fehler enthält.</returns>
   Task<ErrorOr<string>> GetToolPicAsync(int id,
      ToolImageRequest request = null,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft die Info-Bild eines Werkzeugs ab
   /// </summary>
   /// <param name="id">Primärschlüssel des Werkzeugs.</param>
   /// <param name="cancellationToken">Ermöglicht das abbrechen des Tasks</param>
   Task<ErrorOr<string>> GetToolInfoLink1ImageAsync(
      int id, CancellationToken cancellationToken = default);

   #endregion

   #region ToolLists

   /// <summary>
   /// Lists are returned as an ODataResponse, so paging and filtering work the same way as for
   /// tools and parts.
   /// </summary>
   Task<ErrorOr<ODataResponse<ToolLists>>> GetToolListsAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// Ruft das Infolink-Bild fuer eine Werkzeugliste ab.
   /// </summary>
   /// <param name="id">Primaerschluessel der Werkzeugliste.</param>
   /// <param name="cancellationToken">Ermoeglicht das Abbrechen des Tasks.</param>
   Task<ErrorOr<string>> GetToolListInfoLinkImageAsync(
      int id, CancellationToken cancellationToken = default);

   /// <summary>
   /// Returns Created with no id; read the lists again to get the new list.
   /// </summary>
   Task<ErrorOr<Created>> CreateToolListAsync(CreateToolListDto dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Fügt ein Werkzeug (Tool) zu einer bestehenden Werkzeugliste hinzu.
   /// </summary>
   /// <param name="dto">Das DTO mit Listen- und Tool-Nummer sowie optionalen Dateneinträgen.</param>
   /// <param name="cancellationToken">Abbruch-Token.</param>
   Task<ErrorOr<Created>> AddToolToListAsync(AddToolToListDto dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Fügt ein freies Element mit Komponente und optional Teil zu einer bestehenden Werkzeugliste hinzu.
   /// </summary>
   Task<ErrorOr<Created>> AddComponentToListAsync(AddComponentToListDto dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Pair this with InvalidateToolListCache when an open view must show the change, because the
   /// update itself does not clear the cache.
   /// </summary>
   Task<ErrorOr<Updated>> UpdateToolListItemAsync(UpdateToolListItemDto dto,
      CancellationToken cancellationToken = default);

   /// <summary>
   /// Gets a collection of tool parts based on the provided request criteria.
   /// </summary>
   /// <param name="request">The OData request containing filter, expand, and other query options.</param>
   /// <param name="cancellationToken">A token to cancel the asynchronous operation.</param>
   /// <returns>A collection of tool parts that match the specified criteria.</returns>
   Task<ErrorOr<ODataResponse<ToolPart>>> GetToolPartsAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   /// <summary>
   /// Gets a collection of tool list items based on the provided request criteria.
   /// </summary>
   /// <param name="request">The OData request containing filter, expand, and other query options.</param>
   /// <param name="cancellationToken">A token to cancel the asynchronous operation.</param>
   /// <returns>A collection of tool list items that match the specified criteria.</returns>
   Task<ErrorOr<ODataResponse<ToolList>>> GetToolListItemsAsync(
      ODataRequest request = null, CancellationToken cancellationToken = default);

   #endregion
}
