namespace LanriNor.Mobile.Client.Domain.Localization {
    public partial class Translations {

        /// <summary>
        ///   Looks up the localized string for Components.IncludeCatalogdata.Label.
        /// </summary>
        public static string Components_IncludeCatalogdata_Label {
            get {
                return ResourceManager.GetString("Components.IncludeCatalogdata.Label", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Oaddr3.Title.
        /// </summary>
        public static string Components_Group_Owner_Oaddr3_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Oaddr3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Oaddr4.Title.
        /// </summary>
        public static string Components_Group_Owner_Oaddr4_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Oaddr4.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Odate.Title.
        /// </summary>
        public static string Components_Group_Owner_Odate_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Odate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Oemail.Title.
        /// </summary>
        public static string Components_Group_Owner_Oemail_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Oemail.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Ofax.Title.
        /// </summary>
        public static string Components_Group_Owner_Ofax_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Ofax.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Oname.Title.
        /// </summary>
        public static string Components_Group_Owner_Oname_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Oname.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Otel.Title.
        /// </summary>
        public static string Components_Group_Owner_Otel_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Otel.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_PriceDate.Title.
        /// </summary>
        public static string Components_Group_Owner_PriceDate_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_PriceDate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Owner_Url.Title.
        /// </summary>
        public static string Components_Group_Owner_Url_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Url.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_OwnerNr.Title.
        /// </summary>
        public static string Components_Group_OwnerNr_Title {
            get {
                return ResourceManager.GetString("Components.Group_OwnerNr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Pos.Title.
        /// </summary>
        public static string Components_Group_Pos_Title {
            get {
                return ResourceManager.GetString("Components.Group_Pos.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Rem1.Title.
        /// </summary>
        public static string Components_Group_Rem1_Title {
            get {
                return ResourceManager.GetString("Components.Group_Rem1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_Rem2.Title.
        /// </summary>
        public static string Components_Group_Rem2_Title {
            get {
                return ResourceManager.GetString("Components.Group_Rem2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Group_UpperGroup.Title.
        /// </summary>
        public static string Components_Group_UpperGroup_Title {
            get {
                return ResourceManager.GetString("Components.Group_UpperGroup.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.GroupId.Title.
        /// </summary>
        public static string Components_GroupId_Title {
            get {
                return ResourceManager.GetString("Components.GroupId.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Gsign.Title.
        /// </summary>
        public static string Components_Gsign_Title {
            get {
                return ResourceManager.GetString("Components.Gsign.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.How.Title.
        /// </summary>
        public static string Components_How_Title {
            get {
                return ResourceManager.GetString("Components.How.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.ID.Text.
        /// </summary>
        public static string Components_ID_Text {
            get {
                return ResourceManager.GetString("Components.ID.Text", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.ImageViewer.NoImage.Text.
        /// </summary>
        public static string Components_ImageViewer_NoImage_Text {
            get {
                return ResourceManager.GetString("Components.ImageViewer.NoImage.Text", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.ImageViewer.Reset.Tooltip.
        /// </summary>
        public static string Components_ImageViewer_Reset_Tooltip {
            get {
                return ResourceManager.GetString("Components.ImageViewer.Reset.Tooltip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.ImageViewer.Rotate.Tooltip.
        /// </summary>
        public static string Components_ImageViewer_Rotate_Tooltip {
            get {
                return ResourceManager.GetString("Components.ImageViewer.Rotate.Tooltip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.ImageViewer.ZoomIn.Tooltip.
        /// </summary>
        public static string Components_ImageViewer_ZoomIn_Tooltip {
            get {
                return ResourceManager.GetString("Components.ImageViewer.ZoomIn.Tooltip", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.ImageViewer.ZoomOut.Tooltip.
        /// </summary>
        public static string Components_ImageViewer_ZoomOut_Tooltip {
            get {
                return ResourceManager.GetString("Components.ImageViewer.ZoomOut.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized string for Components.InfoLink.Title.
        /// </summary>
        public static string Components_InfoLink_Title {
            get {
                return ResourceManager.GetString("Components.InfoLink.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.InfoLink1.Title.
        /// </summary>
        public static string Components_InfoLink1_Title {
            get {
                return ResourceManager.GetString("Components.InfoLink1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.InfoLink2.Title.
        /// </summary>
        public static string Components_InfoLink2_Title {
            get {
                return ResourceManager.GetString("Components.InfoLink2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.InfoLink3.Title.
        /// </summary>
        public static string Components_InfoLink3_Title {
            get {
                return ResourceManager.GetString("Components.InfoLink3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Isonorm.Title.
        /// </summary>
        public static string Components_Isonorm_Title {
            get {
                return ResourceManager.GetString("Components.Isonorm.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.IsUnique.Title.
        /// </summary>
        public static string Components_IsUnique_Title {
            get {
                return ResourceManager.GetString("Components.IsUnique.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.ItemNo.Title.
        /// </summary>
        public static string Components_ItemNo_Title {
            get {
                return ResourceManager.GetString("Components.ItemNo.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.KeyWord.Title.
        /// </summary>
        public static string Components_KeyWord_Title {
            get {
                return ResourceManager.GetString("Components.KeyWord.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.Length.Title.
        /// </summary>
        public static string Components_Length_Title {
            get {
                return ResourceManager.GetString("Components.Length.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_AdaptCmt.Title.
        /// </summary>
        public static string Components_MaskNr_AdaptCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_AdaptCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_AdapterCmt.Title.
        /// </summary>
        public static string Components_MaskNr_AdapterCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_AdapterCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_AddOnCmt.Title.
        /// </summary>
        public static string Components_MaskNr_AddOnCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_AddOnCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_AdjArcCmt.Title.
        /// </summary>
        public static string Components_MaskNr_AdjArcCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_AdjArcCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_AdjDmcmt.Title.
        /// </summary>
        public static string Components_MaskNr_AdjDmcmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_AdjDmcmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_AdjZcmt.Title.
        /// </summary>
        public static string Components_MaskNr_AdjZcmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_AdjZcmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ArcInfluenceCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ArcInfluenceCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ArcInfluenceCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_CarcCmt.Title.
        /// </summary>
        public static string Components_MaskNr_CarcCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_CarcCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_CfreeArcCmt.Title.
        /// </summary>
        public static string Components_MaskNr_CfreeArcCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_CfreeArcCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ClengthCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ClengthCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ClengthCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ClutchCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ClutchCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ClutchCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_CmainArcCmt.Title.
        /// </summary>
        public static string Components_MaskNr_CmainArcCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_CmainArcCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_Code.Title.
        /// </summary>
        public static string Components_MaskNr_Code_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_Code.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_CoolentCmt.Title.
        /// </summary>
        public static string Components_MaskNr_CoolentCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_CoolentCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_CradiusCmt.Title.
        /// </summary>
        public static string Components_MaskNr_CradiusCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_CradiusCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_CutterCmt.Title.
        /// </summary>
        public static string Components_MaskNr_CutterCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_CutterCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_CwidthCmt.Title.
        /// </summary>
        public static string Components_MaskNr_CwidthCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_CwidthCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_DesignCmt.Title.
        /// </summary>
        public static string Components_MaskNr_DesignCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_DesignCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_Dmccmt.Title.
        /// </summary>
        public static string Components_MaskNr_Dmccmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_Dmccmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_DmchangeCmt.Title.
        /// </summary>
        public static string Components_MaskNr_DmchangeCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_DmchangeCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_DmconflictCmt.Title.
        /// </summary>
        public static string Components_MaskNr_DmconflictCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_DmconflictCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_DmmaxCmt.Title.
        /// </summary>
        public static string Components_MaskNr_DmmaxCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_DmmaxCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_DmminCmt.Title.
        /// </summary>
        public static string Components_MaskNr_DmminCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_DmminCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_DmnoseCmt.Title.
        /// </summary>
        public static string Components_MaskNr_DmnoseCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_DmnoseCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_KeyWordCmt.Title.
        /// </summary>
        public static string Components_MaskNr_KeyWordCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_KeyWordCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_LengthCmt.Title.
        /// </summary>
        public static string Components_MaskNr_LengthCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_LengthCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_MatchCcmt.Title.
        /// </summary>
        public static string Components_MaskNr_MatchCcmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_MatchCcmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_Midcmt.Title.
        /// </summary>
        public static string Components_MaskNr_Midcmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_Midcmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_MultiCcmt.Title.
        /// </summary>
        public static string Components_MaskNr_MultiCcmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_MultiCcmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_NameGivingCmt.Title.
        /// </summary>
        public static string Components_MaskNr_NameGivingCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_NameGivingCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_NeckDiaCmt.Title.
        /// </summary>
        public static string Components_MaskNr_NeckDiaCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_NeckDiaCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_Nr.Title.
        /// </summary>
        public static string Components_MaskNr_Nr_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_Nr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_SenseCmt.Title.
        /// </summary>
        public static string Components_MaskNr_SenseCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_SenseCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_SortCmt.Title.
        /// </summary>
        public static string Components_MaskNr_SortCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_SortCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_SpinArcCmt.Title.
        /// </summary>
        public static string Components_MaskNr_SpinArcCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_SpinArcCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_SpinDirCmt.Title.
        /// </summary>
        public static string Components_MaskNr_SpinDirCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_SpinDirCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_StandardCmt.Title.
        /// </summary>
        public static string Components_MaskNr_StandardCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_StandardCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_TeethCmt.Title.
        /// </summary>
        public static string Components_MaskNr_TeethCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_TeethCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_Text.Title.
        /// </summary>
        public static string Components_MaskNr_Text_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_Text.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr.Title.
        /// </summary>
        public static string Components_MaskNr_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U1cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U1cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U1cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U2cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U2cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U2cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U3cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U3cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U3cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U4cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U4cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U4cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U5cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U5cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U5cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U6cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U6cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U6cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U7cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U7cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U7cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U8cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U8cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U8cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_U9cmt.Title.
        /// </summary>
        public static string Components_MaskNr_U9cmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_U9cmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_UseLengthCmt.Title.
        /// </summary>
        public static string Components_MaskNr_UseLengthCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_UseLengthCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_XinfluenceCmt.Title.
        /// </summary>
        public static string Components_MaskNr_XinfluenceCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_XinfluenceCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ZconflictCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ZconflictCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ZconflictCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ZinfluenceCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ZinfluenceCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ZinfluenceCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ZmaxCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ZmaxCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ZmaxCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ZminCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ZminCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ZminCmt.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MaskNr_ZnoseCmt.Title.
        /// </summary>
        public static string Components_MaskNr_ZnoseCmt_Title {
            get {
                return ResourceManager.GetString("Components.MaskNr_ZnoseCmt.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized string for Components.MasksSubNr.Title.
        /// </summary>
        public static string Components_MasksSubNr_Title {
            get {
                return ResourceManager.GetString("Components.MasksSubNr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Code.Title.
        /// </summary>
        public static string Components_MatchC1_Code_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Code.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Id.Title.
        /// </summary>
        public static string Components_MatchC1_Id_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Id.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Nr.Title.
        /// </summary>
        public static string Components_MatchC1_Nr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Nr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Currency.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Currency_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Currency.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Daddr1.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Daddr1_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Daddr1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Daddr2.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Daddr2_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Daddr2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Daddr3.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Daddr3_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Daddr3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Daddr4.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Daddr4_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Daddr4.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Dcond.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Dcond_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Dcond.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Description.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Description_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Description.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Dfax.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Dfax_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Dfax.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Dname.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Dname_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Dname.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Dtel.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Dtel_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Dtel.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Expert.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Expert_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Expert.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Nr.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Nr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Nr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Oaddr1.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Oaddr1_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Oaddr1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Oaddr2.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Oaddr2_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Oaddr2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Oaddr3.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Oaddr3_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Oaddr3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Oaddr4.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Oaddr4_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Oaddr4.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Odate.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Odate_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Odate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Oemail.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Oemail_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Oemail.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Ofax.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Ofax_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Ofax.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Oname.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Oname_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Oname.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Otel.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Otel_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Otel.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_PriceDate.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_PriceDate_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_PriceDate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Owner_Url.Title.
        /// </summary>
        public static string Components_MatchC1_Owner_Url_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Owner_Url.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_OwnerNr.Title.
        /// </summary>
        public static string Components_MatchC1_OwnerNr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_OwnerNr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1_Text.Title.
        /// </summary>
        public static string Components_MatchC1_Text_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1_Text.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized string for Components.MatchC1.Title.
        /// </summary>
        public static string Components_MatchC1_Title {
            get {
                return ResourceManager.GetString("Components.MatchC1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Code.Title.
        /// </summary>
        public static string Components_MatchC2_Code_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Code.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Id.Title.
        /// </summary>
        public static string Components_MatchC2_Id_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Id.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Nr.Title.
        /// </summary>
        public static string Components_MatchC2_Nr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Nr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Currency.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Currency_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Currency.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Daddr1.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Daddr1_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Daddr1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Daddr2.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Daddr2_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Daddr2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Daddr3.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Daddr3_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Daddr3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Daddr4.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Daddr4_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Daddr4.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Dcond.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Dcond_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Dcond.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Description.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Description_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Description.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Dfax.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Dfax_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Dfax.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Dname.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Dname_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Dname.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Dtel.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Dtel_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Dtel.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Expert.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Expert_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Expert.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Nr.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Nr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Nr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Oaddr1.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Oaddr1_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Oaddr1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Oaddr2.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Oaddr2_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Oaddr2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Oaddr3.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Oaddr3_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Oaddr3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Oaddr4.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Oaddr4_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Oaddr4.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Odate.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Odate_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Odate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Oemail.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Oemail_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Oemail.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Ofax.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Ofax_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Ofax.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Oname.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Oname_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Oname.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Otel.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Otel_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Otel.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_PriceDate.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_PriceDate_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_PriceDate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Owner_Url.Title.
        /// </summary>
        public static string Components_MatchC2_Owner_Url_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Owner_Url.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_OwnerNr.Title.
        /// </summary>
        public static string Components_MatchC2_OwnerNr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_OwnerNr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2_Text.Title.
        /// </summary>
        public static string Components_MatchC2_Text_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2_Text.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized string for Components.MatchC2.Title.
        /// </summary>
        public static string Components_MatchC2_Title {
            get {
                return ResourceManager.GetString("Components.MatchC2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Code.Title.
        /// </summary>
        public static string Components_MatchC3_Code_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Code.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Id.Title.
        /// </summary>
        public static string Components_MatchC3_Id_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Id.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Nr.Title.
        /// </summary>
        public static string Components_MatchC3_Nr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Nr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Currency.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Currency_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Currency.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Daddr1.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Daddr1_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Daddr1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Daddr2.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Daddr2_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Daddr2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Daddr3.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Daddr3_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Daddr3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Daddr4.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Daddr4_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Daddr4.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Dcond.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Dcond_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Dcond.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Description.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Description_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Description.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Dfax.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Dfax_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Dfax.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Dname.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Dname_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Dname.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Dtel.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Dtel_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Dtel.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Expert.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Expert_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Expert.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Nr.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Nr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Nr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Oaddr1.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Oaddr1_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Oaddr1.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Oaddr2.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Oaddr2_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Oaddr2.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Oaddr3.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Oaddr3_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Oaddr3.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Oaddr4.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Oaddr4_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Oaddr4.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Odate.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Odate_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Odate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Oemail.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Oemail_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Oemail.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Ofax.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Ofax_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Ofax.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Oname.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Oname_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Oname.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Otel.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Otel_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Otel.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_PriceDate.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_PriceDate_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_PriceDate.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Owner_Url.Title.
        /// </summary>
        public static string Components_MatchC3_Owner_Url_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Owner_Url.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_OwnerNr.Title.
        /// </summary>
        public static string Components_MatchC3_OwnerNr_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_OwnerNr.Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3_Text.Title.
        /// </summary>
        public static string Components_MatchC3_Text_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3_Text.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized string for Components.MatchC3.Title.
        /// </summary>
        public static string Components_MatchC3_Title {
            get {
                return ResourceManager.GetString("Components.MatchC3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized string for Components.MatchCmax1.Title.
        /// </summary>
        public static string Components_MatchCmax1_Title {
            get {
                return ResourceManager.GetString("Components.MatchCmax1.Title", resourceCulture);
            }
        }
    }
}
