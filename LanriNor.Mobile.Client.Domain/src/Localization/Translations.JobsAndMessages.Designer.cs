namespace LanriNor.Mobile.Client.Domain.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Diese Klasse wurde von einem ResX-zu-Klasse-Generator wie StronglyTypedResourceBuilder
    // automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Translations {
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_JustParts_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_JustParts.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_LocationType_Name_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_LocationType_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_LocationTypeId_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_LocationTypeId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_MachineType_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_MachineType.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_MeasuredTools_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_MeasuredTools.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_Name_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_NcmachineNr_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_NcmachineNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_Overload_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_Overload.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_RealPlaces_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_RealPlaces.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_StorageLocationId_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_StorageLocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_ToolCartId_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_ToolCartId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_ToolCribId_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_ToolCribId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Mlocation_UpLocationId_Title {
            get {
                return ResourceManager.GetString("Jobs.Mlocation_UpLocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_MlocationId_Title {
            get {
                return ResourceManager.GetString("Jobs.MlocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Modified_Title {
            get {
                return ResourceManager.GetString("Jobs.Modified.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ModifiedBy_Title {
            get {
                return ResourceManager.GetString("Jobs.ModifiedBy.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcFolderNr_Title {
            get {
                return ResourceManager.GetString("Jobs.NcFolderNr.Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_DateInserted_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_DateInserted.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_DateModified_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_DateModified.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Descript1_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Descript1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Descript2_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Descript2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Descript3_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Descript3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_DrawingIdx_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_DrawingIdx.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_DummyTs_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_DummyTs.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Info1_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Info1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Info2_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Info2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Info3_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Info3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Info4_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Info4.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Name_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_NcfolderStatusNr_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_NcfolderStatusNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_NcmachineNr_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_NcmachineNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_No_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_No.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_RelDir_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_RelDir.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_Rem_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_Rem.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_UserIdInserted_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_UserIdInserted.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_UserIdModified_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_UserIdModified.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_NcfolderNrNavigation_WorkSeq_Title {
            get {
                return ResourceManager.GetString("Jobs.NcfolderNrNavigation_WorkSeq.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_OrderNo_Title {
            get {
                return ResourceManager.GetString("Jobs.OrderNo.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Overloaded_Title {
            get {
                return ResourceManager.GetString("Jobs.Overloaded.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ProdEnd_Title {
            get {
                return ResourceManager.GetString("Jobs.ProdEnd.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ProdStart_Title {
            get {
                return ResourceManager.GetString("Jobs.ProdStart.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_PsToolListNr_Title {
            get {
                return ResourceManager.GetString("Jobs.PsToolListNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Qty_Title {
            get {
                return ResourceManager.GetString("Jobs.Qty.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Recorded_Title {
            get {
                return ResourceManager.GetString("Jobs.Recorded.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_RecordedBy_Title {
            get {
                return ResourceManager.GetString("Jobs.RecordedBy.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Rem_Title {
            get {
                return ResourceManager.GetString("Jobs.Rem.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S00Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S00Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S00User_Title {
            get {
                return ResourceManager.GetString("Jobs.S00User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S10Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S10Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S10User_Title {
            get {
                return ResourceManager.GetString("Jobs.S10User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S20Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S20Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S20User_Title {
            get {
                return ResourceManager.GetString("Jobs.S20User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S30Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S30Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S30User_Title {
            get {
                return ResourceManager.GetString("Jobs.S30User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S40Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S40Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S40User_Title {
            get {
                return ResourceManager.GetString("Jobs.S40User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S50Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S50Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S50User_Title {
            get {
                return ResourceManager.GetString("Jobs.S50User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S60Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S60Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S60User_Title {
            get {
                return ResourceManager.GetString("Jobs.S60User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S70Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S70Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S70User_Title {
            get {
                return ResourceManager.GetString("Jobs.S70User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S80Date_Title {
            get {
                return ResourceManager.GetString("Jobs.S80Date.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_S80User_Title {
            get {
                return ResourceManager.GetString("Jobs.S80User.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Search_Placeholder {
            get {
                return ResourceManager.GetString("Jobs.Search.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_Status_Title {
            get {
                return ResourceManager.GetString("Jobs.Status.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_AccountNr_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_AccountNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_Address_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_Address.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_Dimensions_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_Dimensions.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_IsRevolverNr_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_IsRevolverNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_JobMasterId_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_JobMasterId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_JustParts_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_JustParts.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_LocationType_Name_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_LocationType_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_LocationTypeId_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_LocationTypeId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_MachineType_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_MachineType.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_MeasuredTools_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_MeasuredTools.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_Name_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_Name.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_NcmachineNr_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_NcmachineNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_Overload_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_Overload.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_RealPlaces_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_RealPlaces.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_StorageLocationId_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_StorageLocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_ToolCartId_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_ToolCartId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_ToolCribId_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_ToolCribId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCart_UpLocationId_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCart_UpLocationId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolCartId_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolCartId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNr_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Descript_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Descript.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_FileName_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_FileName.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Gdate_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Gdate.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Gsign_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Gsign.Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Ident_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Ident.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_InfoLink_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_InfoLink.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_IsJobToolList_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_IsJobToolList.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_MachineNr_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_MachineNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_MatClassNr_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_MatClassNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_MaterialNr_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_MaterialNr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Mdate_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Mdate.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Msign_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Msign.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Ncp_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Ncp.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Order_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Order.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Rem_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Rem.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_RevisionTag_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_RevisionTag.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Tdate_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Tdate.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Jobs_ToolListNrNavigation_Who_Title {
            get {
                return ResourceManager.GetString("Jobs.ToolListNrNavigation_Who.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string LastStartedLanriNor_Text {
            get {
                return ResourceManager.GetString("LastStartedLanriNor.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string LoadAsync_ErrorCode {
            get {
                return ResourceManager.GetString("LoadAsync.ErrorCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string LoadAsync_ErrorNumber {
            get {
                return ResourceManager.GetString("LoadAsync.ErrorNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string LoadAsync_ErrorTitle {
            get {
                return ResourceManager.GetString("LoadAsync.ErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string LoadAsync_ErrorType {
            get {
                return ResourceManager.GetString("LoadAsync.ErrorType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Login_Input_Username_Placeholder {
            get {
                return ResourceManager.GetString("Login.Input.Username.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Login_Label_Password {
            get {
                return ResourceManager.GetString("Login.Label.Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Login_Label_Username {
            get {
                return ResourceManager.GetString("Login.Label.Username", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Login_Label_UseWindowAuth {
            get {
                return ResourceManager.GetString("Login.Label.UseWindowAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Login_LoginButton_Text {
            get {
                return ResourceManager.GetString("Login.LoginButton.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Login_Username_Required {
            get {
                return ResourceManager.GetString("Login.Username.Required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Machine_Placeholder {
            get {
                return ResourceManager.GetString("Machine.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_CurrentSiteNotFound {
            get {
                return ResourceManager.GetString("Messages.CurrentSiteNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_GridFilterNotApplied {
            get {
                return ResourceManager.GetString("Messages.GridFilterNotApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_Deletion_ConfirmDelete {
            get {
                return ResourceManager.GetString("Messages.Deletion.ConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_Deletion_Question {
            get {
                return ResourceManager.GetString("Messages.Deletion.Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_Deletion_Title {
            get {
                return ResourceManager.GetString("Messages.Deletion.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_ErrorBoundary_Message {
            get {
                return ResourceManager.GetString("Messages.ErrorBoundary.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_ErrorBoundary_Title {
            get {
                return ResourceManager.GetString("Messages.ErrorBoundary.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Cancel {
            get {
                return ResourceManager.GetString("Messages.General.Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Close {
            get {
                return ResourceManager.GetString("Messages.General.Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Error {
            get {
                return ResourceManager.GetString("Messages.General.Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Message {
            get {
                return ResourceManager.GetString("Messages.General.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_No {
            get {
                return ResourceManager.GetString("Messages.General.No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Ok {
            get {
                return ResourceManager.GetString("Messages.General.Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Retry {
            get {
                return ResourceManager.GetString("Messages.General.Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Save {
            get {
                return ResourceManager.GetString("Messages.General.Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Title {
            get {
                return ResourceManager.GetString("Messages.General.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_General_Yes {
            get {
                return ResourceManager.GetString("Messages.General.Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_LoginFailed_Message {
            get {
                return ResourceManager.GetString("Messages.LoginFailed.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_MachineInformation {
            get {
                return ResourceManager.GetString("Messages.MachineInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_PageFatalInitError {
            get {
                return ResourceManager.GetString("Messages.PageFatalInitError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_Security_NoPagePermission {
            get {
                return ResourceManager.GetString("Messages.Security.NoPagePermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_TooManyProgramsOnMachine {
            get {
                return ResourceManager.GetString("Messages.TooManyProgramsOnMachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string Messages_UnknownErrorOnScriptExecution {
            get {
                return ResourceManager.GetString("Messages.UnknownErrorOnScriptExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_AddOrEditURL_Title {
            get {
                return ResourceManager.GetString("NcFolders.AddOrEditURL.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_CameraAccessFailed_Message {
            get {
                return ResourceManager.GetString("NcFolders.CameraAccessFailed.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_CameraNotFound_Message {
            get {
                return ResourceManager.GetString("NcFolders.CameraNotFound.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_CapturePhoto_DialogTitle {
            get {
                return ResourceManager.GetString("NcFolders.CapturePhoto.DialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_ChangeReason_Label {
            get {
                return ResourceManager.GetString("NcFolders.ChangeReason.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_ChangeReason_Placeholder {
            get {
                return ResourceManager.GetString("NcFolders.ChangeReason.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Classification_Placeholder {
            get {
                return ResourceManager.GetString("NcFolders.Classification.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Classification_Text {
            get {
                return ResourceManager.GetString("NcFolders.Classification.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_ClickOnVideoToTakePhoto_Message {
            get {
                return ResourceManager.GetString("NcFolders.ClickOnVideoToTakePhoto.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_ClickToRetryCapture_Message {
            get {
                return ResourceManager.GetString("NcFolders.ClickToRetryCapture.Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Comment_Title {
            get {
                return ResourceManager.GetString("NcFolders.Comment.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Create_Button {
            get {
                return ResourceManager.GetString("NcFolders.Create.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_CreateHtmlPage_Button {
            get {
                return ResourceManager.GetString("NcFolders.CreateHtmlPage.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_CreateHtmlPage_DialogTitle {
            get {
                return ResourceManager.GetString("NcFolders.CreateHtmlPage.DialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Customer_Text {
            get {
                return ResourceManager.GetString("NcFolders.Customer.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_DateInserted_Title {
            get {
                return ResourceManager.GetString("NcFolders.DateInserted.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Delete_Tooltip {
            get {
                return ResourceManager.GetString("NcFolders.Delete.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Descript1_Title {
            get {
                return ResourceManager.GetString("NcFolders.Descript1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Descript2_Title {
            get {
                return ResourceManager.GetString("NcFolders.Descript2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Descript3_Title {
            get {
                return ResourceManager.GetString("NcFolders.Descript3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_DetailedView_Tooltip {
            get {
                return ResourceManager.GetString("NcFolders.DetailedView.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Details_DialogTitle {
            get {
                return ResourceManager.GetString("NcFolders.Details.DialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Download_Tooltip {
            get {
                return ResourceManager.GetString("NcFolders.Download.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_DrawingIdx_Title {
            get {
                return ResourceManager.GetString("NcFolders.DrawingIdx.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_DwgNo_Text {
            get {
                return ResourceManager.GetString("NcFolders.DwgNo.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Editor_Title {
            get {
                return ResourceManager.GetString("NcFolders.Editor.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_EnterUrl_Button {
            get {
                return ResourceManager.GetString("NcFolders.EnterUrl.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_CncExportInterface {
            get {
                return ResourceManager.GetString("NcFolders.Errors.CncExportInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_CncImportInterface {
            get {
                return ResourceManager.GetString("NcFolders.Errors.CncImportInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_CreateHtmlFile {
            get {
                return ResourceManager.GetString("NcFolders.Errors.CreateHtmlFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_DeleteNcFile {
            get {
                return ResourceManager.GetString("NcFolders.Errors.DeleteNcFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_Generic {
            get {
                return ResourceManager.GetString("NcFolders.Errors.Generic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_InitFileListGrid {
            get {
                return ResourceManager.GetString("NcFolders.Errors.InitFileListGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_InitGrid {
            get {
                return ResourceManager.GetString("NcFolders.Errors.InitGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_InitSelectorGrid {
            get {
                return ResourceManager.GetString("NcFolders.Errors.InitSelectorGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_LoadClassifications {
            get {
                return ResourceManager.GetString("NcFolders.Errors.LoadClassifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_LoadNcFolder {
            get {
                return ResourceManager.GetString("NcFolders.Errors.LoadNcFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_LoadNcFolderImage {
            get {
                return ResourceManager.GetString("NcFolders.Errors.LoadNcFolderImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_LoadNcFolderObjectFiles {
            get {
                return ResourceManager.GetString("NcFolders.Errors.LoadNcFolderObjectFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_LoadNcFolders {
            get {
                return ResourceManager.GetString("NcFolders.Errors.LoadNcFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_LoadRcStates {
            get {
                return ResourceManager.GetString("NcFolders.Errors.LoadRcStates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_NcFileInUse {
            get {
                return ResourceManager.GetString("NcFolders.Errors.NcFileInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_NcFolderNotFound {
            get {
                return ResourceManager.GetString("NcFolders.Errors.NcFolderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Lokalisiert die nachgeschlagene Übersetzung der Übereinstimmung.
        /// </summary>
        public static string NcFolders_Errors_QueryNcPorts {
            get {
                return ResourceManager.GetString("NcFolders.Errors.QueryNcPorts", resourceCulture);
            }
        }
    }
}
