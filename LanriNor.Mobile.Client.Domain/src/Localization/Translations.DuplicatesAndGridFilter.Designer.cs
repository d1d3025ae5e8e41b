namespace LanriNor.Mobile.Client.Domain.Localization {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ".resx"-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Translations {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustration ähnelt.
        /// </summary>
        public static string Duplicates_D3_Title {
            get {
                return ResourceManager.GetString("Duplicates.D3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustration Value ähnelt.
        /// </summary>
        public static string Duplicates_D3val_Title {
            get {
                return ResourceManager.GetString("Duplicates.D3val.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standardlagerplatz ähnelt.
        /// </summary>
        public static string Duplicates_DefaultPlace_Title {
            get {
                return ResourceManager.GetString("Duplicates.DefaultPlace.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string Duplicates_Delete_Button {
            get {
                return ResourceManager.GetString("Duplicates.Delete.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung ähnelt.
        /// </summary>
        public static string Duplicates_Descript_Title {
            get {
                return ResourceManager.GetString("Duplicates.Descript.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bildnummer ähnelt.
        /// </summary>
        public static string Duplicates_Design_Title {
            get {
                return ResourceManager.GetString("Duplicates.Design.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikat ID ähnelt.
        /// </summary>
        public static string Duplicates_DuploID_Title {
            get {
                return ResourceManager.GetString("Duplicates.DuploID.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikatenummer ähnelt.
        /// </summary>
        public static string Duplicates_DuploNr_Title {
            get {
                return ResourceManager.GetString("Duplicates.DuploNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suchbegriff eingeben... ähnelt.
        /// </summary>
        public static string Duplicates_FilterSteps_Placeholder {
            get {
                return ResourceManager.GetString("Duplicates.FilterSteps.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die erstellt am ähnelt.
        /// </summary>
        public static string Duplicates_GDate_Title {
            get {
                return ResourceManager.GetString("Duplicates.GDate.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die erstellt von ähnelt.
        /// </summary>
        public static string Duplicates_GUser_Title {
            get {
                return ResourceManager.GetString("Duplicates.GUser.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe½ ähnelt.
        /// </summary>
        public static string Duplicates_H1_Title {
            get {
                return ResourceManager.GetString("Duplicates.H1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Height½ Value ähnelt.
        /// </summary>
        public static string Duplicates_H1val_Title {
            get {
                return ResourceManager.GetString("Duplicates.H1val.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe2 ähnelt.
        /// </summary>
        public static string Duplicates_H2_Title {
            get {
                return ResourceManager.GetString("Duplicates.H2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Height2 Value ähnelt.
        /// </summary>
        public static string Duplicates_H2val_Title {
            get {
                return ResourceManager.GetString("Duplicates.H2val.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe ähnelt.
        /// </summary>
        public static string Duplicates_H3_Title {
            get {
                return ResourceManager.GetString("Duplicates.H3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Height3 Value ähnelt.
        /// </summary>
        public static string Duplicates_H3val_Title {
            get {
                return ResourceManager.GetString("Duplicates.H3val.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufarbeitung ähnelt.
        /// </summary>
        public static string Duplicates_How_Title {
            get {
                return ResourceManager.GetString("Duplicates.How.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikatnummer ähnelt.
        /// </summary>
        public static string Duplicates_IdentNr_Title {
            get {
                return ResourceManager.GetString("Duplicates.IdentNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dauer ähnelt.
        /// </summary>
        public static string Duplicates_LastUsed_Title {
            get {
                return ResourceManager.GetString("Duplicates.LastUsed.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lager ähnelt.
        /// </summary>
        public static string Duplicates_Location_Title {
            get {
                return ResourceManager.GetString("Duplicates.Location.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lager ID ähnelt.
        /// </summary>
        public static string Duplicates_LocationId_Title {
            get {
                return ResourceManager.GetString("Duplicates.LocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kassette ähnelt.
        /// </summary>
        public static string Duplicates_LocationUp_Title {
            get {
                return ResourceManager.GetString("Duplicates.LocationUp.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ist gesperrt ähnelt.
        /// </summary>
        public static string Duplicates_Locked_Title {
            get {
                return ResourceManager.GetString("Duplicates.Locked.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die bearbeitet am ähnelt.
        /// </summary>
        public static string Duplicates_MDate_Title {
            get {
                return ResourceManager.GetString("Duplicates.MDate.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die vermessen ähnelt.
        /// </summary>
        public static string Duplicates_Measured_Title {
            get {
                return ResourceManager.GetString("Duplicates.Measured.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die bearbeitet von ähnelt.
        /// </summary>
        public static string Duplicates_MUser_Title {
            get {
                return ResourceManager.GetString("Duplicates.MUser.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Duplicates_Name_Title {
            get {
                return ResourceManager.GetString("Duplicates.Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Quell Id ähnelt.
        /// </summary>
        public static string Duplicates_OriginId_Title {
            get {
                return ResourceManager.GetString("Duplicates.OriginId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Quellzustand ähnelt.
        /// </summary>
        public static string Duplicates_OriginState_Title {
            get {
                return ResourceManager.GetString("Duplicates.OriginState.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikatenummer Value ähnelt.
        /// </summary>
        public static string Duplicates_PlaceDefDuploNr_Title {
            get {
                return ResourceManager.GetString("Duplicates.PlaceDefDuploNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeug ID ähnelt.
        /// </summary>
        public static string Duplicates_PlaceDefTool_Title {
            get {
                return ResourceManager.GetString("Duplicates.PlaceDefTool.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standortnummer ähnelt.
        /// </summary>
        public static string Duplicates_PlaceId_Title {
            get {
                return ResourceManager.GetString("Duplicates.PlaceId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktualisieren ähnelt.
        /// </summary>
        public static string Duplicates_Refresh_Button {
            get {
                return ResourceManager.GetString("Duplicates.Refresh.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standzeit ähnelt.
        /// </summary>
        public static string Duplicates_RemainingLife_Title {
            get {
                return ResourceManager.GetString("Duplicates.RemainingLife.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standortsuche ähnelt.
        /// </summary>
        public static string Duplicates_SearchPlace {
            get {
                return ResourceManager.GetString("Duplicates.SearchPlace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Station ähnelt.
        /// </summary>
        public static string Duplicates_Station_Title {
            get {
                return ResourceManager.GetString("Duplicates.Station.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Text-ID ähnelt.
        /// </summary>
        public static string Duplicates_TextID_Title {
            get {
                return ResourceManager.GetString("Duplicates.TextID.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die T.-Nr. ähnelt.
        /// </summary>
        public static string Duplicates_TNo_Title {
            get {
                return ResourceManager.GetString("Duplicates.TNo.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikatenummer ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_DefDuploNr_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_DefDuploNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeug ID ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_DefTool_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_DefTool.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustration ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_Dim1_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_Dim1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustration Value ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_Dim2_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_Dim2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_Dim3_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_Dim3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standortnummer ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_Id_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_Id.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lager ID ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_LocationId_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_LocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_DefPlaceNavigation_Name_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_DefPlaceNavigation_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lager ID ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevLocNavigation_LocationId_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevLocNavigation_LocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lagerartname ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevLocNavigation_LocationType_Name_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevLocNavigation_LocationType_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lagerart ID ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevLocNavigation_LocationTypeId_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevLocNavigation_LocationTypeId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevLocNavigation_Name_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevLocNavigation_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikatenummer Value ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevPlaceNavigation_DefDuploNr_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevPlaceNavigation_DefDuploNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeug ID ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevPlaceNavigation_DefTool_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevPlaceNavigation_DefTool.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustration ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevPlaceNavigation_Dim1_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevPlaceNavigation_Dim1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustration Value ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevPlaceNavigation_Dim2_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevPlaceNavigation_Dim2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevPlaceNavigation_Dim3_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevPlaceNavigation_Dim3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standortnummer ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevPlaceNavigation_Id_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevPlaceNavigation_Id.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_PrevPlaceNavigation_Name_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_PrevPlaceNavigation_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppe ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Carc_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Carc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Länge½ ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Clength_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Clength.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Winkel ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_CmainArc_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_CmainArc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radius½ ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Cradius_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Cradius.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Breite½ ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Cwidth_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Cwidth.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Illustrationsnummer ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Design_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Design.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dmc ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Dmc_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Dmc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhe1 ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Lcoll_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Lcoll.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Länge ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Length_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Length.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wendeschneiden-Nr. ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_P_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_P.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radius1 ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Rcoll_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Rcoll.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Art ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Size_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Size.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortennummer ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Sort_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Sort.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stock State ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_StockState_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_StockState.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeug ID ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_TNumber_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_TNumber.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standzeit ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_ToolLife_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_ToolLife.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Höhenverstellung ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_V2_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_V2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Querverstellung ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_V3_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_V3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warnschwelle ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_WarningThreshold_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_WarningThreshold.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Breite ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Width_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Width.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Darstellung ähnelt.
        /// </summary>
        public static string Duplicates_ToolDuplo_ToolNrNavigation_Xc_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolDuplo_ToolNrNavigation_Xc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikatenummer ähnelt.
        /// </summary>
        public static string Duplicates_ToolNr_DuploNr_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolNr_DuploNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeug ID ähnelt.
        /// </summary>
        public static string Duplicates_ToolNr_Title {
            get {
                return ResourceManager.GetString("Duplicates.ToolNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duplikatenummer * (Stern) = beliebig, ? Fragezeichen = ein Zeichen, # = eine Ziffer ähnelt.
        /// </summary>
        public static string Duplicates_ToolNr_HelpText {
            get {
                return ResourceManager.GetString("Duplicates.ToolNr.HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übernehmen ähnelt.
        /// </summary>
        public static string Duplicates_Transfer_Button {
            get {
                return ResourceManager.GetString("Duplicates.Transfer.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Größe der Eingabebox überschritten. ähnelt.
        /// </summary>
        public static string Duplicates_Transfer_Text {
            get {
                return ResourceManager.GetString("Duplicates.Transfer.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textübergabe muß eindeutig sein ähnelt.
        /// </summary>
        public static string Duplicates_Validation_UniqueText {
            get {
                return ResourceManager.GetString("Duplicates.Validation.UniqueText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Duplo-ID ist bereits vergeben: ähnelt.
        /// </summary>
        public static string Duplo_AmbiguousMatch_Text {
            get {
                return ResourceManager.GetString("Duplo.AmbiguousMatch.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Duplo-ID ist nicht registriert: ähnelt.
        /// </summary>
        public static string Duplo_NotFound_Text {
            get {
                return ResourceManager.GetString("Duplo.NotFound.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übergabe erfolgreich ausgeführt ähnelt.
        /// </summary>
        public static string Duplo_TransferSuccessful_Text {
            get {
                return ResourceManager.GetString("Duplo.TransferSuccessful.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktualisierung erfolgreich ausgeführt ähnelt.
        /// </summary>
        public static string Duplo_UpdateSuccessful_Text {
            get {
                return ResourceManager.GetString("Duplo.UpdateSuccessful.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Von ähnelt.
        /// </summary>
        public static string ErrorBookings_From_Title {
            get {
                return ResourceManager.GetString("ErrorBookings.From.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bezeichnung ähnelt.
        /// </summary>
        public static string ErrorBookings_Part_Descript_Title {
            get {
                return ResourceManager.GetString("ErrorBookings.Part_Descript.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die UID ähnelt.
        /// </summary>
        public static string ErrorBookings_Part_Uid_Title {
            get {
                return ResourceManager.GetString("ErrorBookings.Part_Uid.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nummer ähnelt.
        /// </summary>
        public static string ErrorBookings_Part_Unr_Title {
            get {
                return ResourceManager.GetString("ErrorBookings.Part_Unr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktualisieren ähnelt.
        /// </summary>
        public static string ErrorBookings_Refresh_Button {
            get {
                return ResourceManager.GetString("ErrorBookings.Refresh.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beginn ähnelt.
        /// </summary>
        public static string ErrorBookings_StartDate_Title {
            get {
                return ResourceManager.GetString("ErrorBookings.StartDate.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bis ähnelt.
        /// </summary>
        public static string ErrorBookings_To_Title {
            get {
                return ResourceManager.GetString("ErrorBookings.To.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Typ ähnelt.
        /// </summary>
        public static string ErrorBookings_Type_Title {
            get {
                return ResourceManager.GetString("ErrorBookings.Type.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeiten ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Button_Edit_Text {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Button.Edit.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Button_Delete_Text {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Button.Delete.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neu ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Button_New_Text {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Button.New.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Datensatz soll gelöscht werden? ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Confirm_Delete_Item {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Confirm.Delete.Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sollen die markierten Datensätze gelöscht werden? ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Confirm_Delete_Rows {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Confirm.Delete.Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für den Bestätigungstext.
        /// </summary>
        public static string ExternalProcessAdmin_Confirm_Text {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Confirm.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktion bestätigen ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Confirm_Title {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Confirm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datensatz bearbeiten ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Modal_Title_Edit {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Modal.Title.Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuen Datensatz anlegen ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Modal_Title_New {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Modal.Title.New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kommandozeilenargumente ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Table_Column_Arguments {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Table.Column.Arguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausführbare Datei ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Table_Column_ExecutableFile {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Table.Column.ExecutableFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fenster verstecken ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Table_Column_HideWindow {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Table.Column.HideWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deaktiviert ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Table_Column_IsDisabled {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Table.Column.IsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzeigename ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Table_Column_ProcessName {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Table.Column.ProcessName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shell-Ausführung verwenden ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Table_Column_UseShellExecute {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Table.Column.UseShellExecute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Arbeitsverzeichnis ähnelt.
        /// </summary>
        public static string ExternalProcessAdmin_Table_Column_WorkingDirectory {
            get {
                return ResourceManager.GetString("ExternalProcessAdmin.Table.Column.WorkingDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl der Zeichen ähnelt.
        /// </summary>
        public static string General_AutoSearchMin_Text {
            get {
                return ResourceManager.GetString("General.AutoSearchMin.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter ein-/ausblenden ähnelt.
        /// </summary>
        public static string Grid_FilterToggle_Tooltip {
            get {
                return ResourceManager.GetString("Grid.FilterToggle.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Falsch ähnelt.
        /// </summary>
        public static string GridFilter_Boolean_False {
            get {
                return ResourceManager.GetString("GridFilter.Boolean.False", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wahr ähnelt.
        /// </summary>
        public static string GridFilter_Boolean_True {
            get {
                return ResourceManager.GetString("GridFilter.Boolean.True", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter löschen ähnelt.
        /// </summary>
        public static string GridFilter_ClearFilters {
            get {
                return ResourceManager.GetString("GridFilter.ClearFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PDF-Ansicht ähnelt.
        /// </summary>
        public static string GridFilter_Custom_PDF {
            get {
                return ResourceManager.GetString("GridFilter.Custom.PDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 3D-Ansicht ähnelt.
        /// </summary>
        public static string GridFilter_Custom_ThreeD {
            get {
                return ResourceManager.GetString("GridFilter.Custom.ThreeD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anwenden ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Apply {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Clear {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gleich ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Equals {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Equals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum/Zeit filtern ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Filter {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Von ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_From {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Größer ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Greater {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Greater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Größer gleich ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_GreaterEqual {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.GreaterEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hat Wert ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_IsNotNull {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.IsNotNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ist leer ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_IsNull {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.IsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kleiner ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Less {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Less", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kleiner gleich ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_LessEqual {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.LessEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ungleich ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_NotEqual {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.NotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bereich ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Range {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewähltes Datum/Zeit ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_SelectedDateTime {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.SelectedDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einzeln ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_Single {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.Single", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bis ähnelt.
        /// </summary>
        public static string GridFilter_DateTime_To {
            get {
                return ResourceManager.GetString("GridFilter.DateTime.To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gleich ähnelt.
        /// </summary>
        public static string GridFilter_Numeric_Equal {
            get {
                return ResourceManager.GetString("GridFilter.Numeric.Equal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Größer ähnelt.
        /// </summary>
        public static string GridFilter_Numeric_Greater {
            get {
                return ResourceManager.GetString("GridFilter.Numeric.Greater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Größer gleich ähnelt.
        /// </summary>
        public static string GridFilter_Numeric_GreaterEqual {
            get {
                return ResourceManager.GetString("GridFilter.Numeric.GreaterEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kleiner ähnelt.
        /// </summary>
        public static string GridFilter_Numeric_Less {
            get {
                return ResourceManager.GetString("GridFilter.Numeric.Less", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kleiner gleich ähnelt.
        /// </summary>
        public static string GridFilter_Numeric_LessEqual {
            get {
                return ResourceManager.GetString("GridFilter.Numeric.LessEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ungleich ähnelt.
        /// </summary>
        public static string GridFilter_Numeric_NotEqual {
            get {
                return ResourceManager.GetString("GridFilter.Numeric.NotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ist leer ähnelt.
        /// </summary>
        public static string GridFilter_Numeric_Null {
            get {
                return ResourceManager.GetString("GridFilter.Numeric.Null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enthält ähnelt.
        /// </summary>
        public static string GridFilter_String_Contains {
            get {
                return ResourceManager.GetString("GridFilter.String.Contains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gleich ähnelt.
        /// </summary>
        public static string GridFilter_String_Equals {
            get {
                return ResourceManager.GetString("GridFilter.String.Equals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ungleich ähnelt.
        /// </summary>
        public static string GridFilter_String_NotEqual {
            get {
                return ResourceManager.GetString("GridFilter.String.NotEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ist leer ähnelt.
        /// </summary>
        public static string GridFilter_String_Null {
            get {
                return ResourceManager.GetString("GridFilter.String.Null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählter Standort: ähnelt.
        /// </summary>
        public static string Index_SelectedSite_Text {
            get {
                return ResourceManager.GetString("Index.SelectedSite.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schließen ähnelt.
        /// </summary>
        public static string Jobs_Close_Button {
            get {
                return ResourceManager.GetString("Jobs.Close.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anlegen ähnelt.
        /// </summary>
        public static string Jobs_CreateNewJob_Button {
            get {
                return ResourceManager.GetString("Jobs.CreateNewJob.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuen Job anlegen ähnelt.
        /// </summary>
        public static string Jobs_CreateNewJob_Title {
            get {
                return ResourceManager.GetString("Jobs.CreateNewJob.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeug(e) anlegen ähnelt.
        /// </summary>
        public static string Jobs_Details_D10_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D10.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transfer starten ähnelt.
        /// </summary>
        public static string Jobs_Details_D20_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D20.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgang bestätigen ähnelt.
        /// </summary>
        public static string Jobs_Details_D30_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D30.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einlagern starten ähnelt.
        /// </summary>
        public static string Jobs_Details_D40_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D40.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgang bestätigen ähnelt.
        /// </summary>
        public static string Jobs_Details_D50_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D50.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Job beenden ähnelt.
        /// </summary>
        public static string Jobs_Details_D60_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D60.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Job annehmen ähnelt.
        /// </summary>
        public static string Jobs_Details_D70_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D70.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Job verlassen ähnelt.
        /// </summary>
        public static string Jobs_Details_D80_Button_Text {
            get {
                return ResourceManager.GetString("Jobs.Details.D80.Button.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeug mögliche Station ähnelt.
        /// </summary>
        public static string Jobs_Details_JobType_01 {
            get {
                return ResourceManager.GetString("Jobs.Details.JobType_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transfer Werkzeug ähnelt.
        /// </summary>
        public static string Jobs_Details_JobType_02 {
            get {
                return ResourceManager.GetString("Jobs.Details.JobType_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werkzeuge einlagern ähnelt.
        /// </summary>
        public static string Jobs_Details_JobType_03 {
            get {
                return ResourceManager.GetString("Jobs.Details.JobType_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Puffer einrichten ähnelt.
        /// </summary>
        public static string Jobs_Details_JobType_04 {
            get {
                return ResourceManager.GetString("Jobs.Details.JobType_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jobdetails ähnelt.
        /// </summary>
        public static string Jobs_Details_Title {
            get {
                return ResourceManager.GetString("Jobs.Details.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aufwand ähnelt.
        /// </summary>
        public static string Jobs_Effort_Title {
            get {
                return ResourceManager.GetString("Jobs.Effort.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ID ähnelt.
        /// </summary>
        public static string Jobs_Id_Text {
            get {
                return ResourceManager.GetString("Jobs.Id.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Job-Step ähnelt.
        /// </summary>
        public static string Jobs_JobStep_Title {
            get {
                return ResourceManager.GetString("Jobs.JobStep.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontonummer ähnelt.
        /// </summary>
        public static string Jobs_Mlocation_AccountNr_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_AccountNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adresse ähnelt.
        /// </summary>
        public static string Jobs_Mlocation_Address_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_Address.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Größe ähnelt.
        /// </summary>
        public static string Jobs_Mlocation_Dimensions_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_Dimensions.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Revolvernummer ähnelt.
        /// </summary>
        public static string Jobs_Mlocation_IsRevolverNr_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_IsRevolverNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bezeichnung ähnelt.
        /// </summary>
        public static string Jobs_Mlocation_JobMaster_JobTypeNavigation_Caption_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_JobMaster_JobTypeNavigation_Caption.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Job-ID ähnelt.
        /// </summary>
        public static string Jobs_Mlocation_JobMasterId_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_JobMasterId.Title", resourceCulture);
            }
        }
    }
}
