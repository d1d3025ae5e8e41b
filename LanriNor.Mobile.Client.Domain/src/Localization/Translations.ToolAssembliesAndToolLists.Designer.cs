namespace LanriNor.Mobile.Client.Domain.Localization {
    public partial class Translations {
        
        public static string ToolAssemblies_MaskNrNavigation_ArcInfluenceCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ArcInfluenceCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_CarcCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_CarcCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_CfreeArcCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_CfreeArcCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_ClengthCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ClengthCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_ClutchCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ClutchCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_CmainArcCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_CmainArcCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_Code_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_Code.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_CoolentCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_CoolentCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_CradiusCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_CradiusCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_CutterCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_CutterCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_CwidthCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_CwidthCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_DesignCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_DesignCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_Dmccmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_Dmccmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_DmchangeCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_DmchangeCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_DmconflictCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_DmconflictCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_DmmaxCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_DmmaxCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_DmminCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_DmminCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_DmnoseCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_DmnoseCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_KeyWordCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_KeyWordCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_LengthCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_LengthCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_MatchCcmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_MatchCcmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_Midcmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_Midcmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_MultiCcmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_MultiCcmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_NameGivingCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_NameGivingCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_NeckDiaCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_NeckDiaCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_SenseCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_SenseCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_SortCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_SortCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_SpinArcCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_SpinArcCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_SpinDirCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_SpinDirCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_StandardCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_StandardCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_TeethCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_TeethCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_Text_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_Text.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U1cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U1cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U2cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U2cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U3cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U3cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U4cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U4cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U5cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U5cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U6cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U6cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U7cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U7cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U8cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U8cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_U9cmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_U9cmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_UseLengthCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_UseLengthCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_XinfluenceCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_XinfluenceCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_ZconflictCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ZconflictCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_ZinfluenceCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ZinfluenceCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_ZmaxCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ZmaxCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_ZminCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ZminCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MaskNrNavigation_ZnoseCmt_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MaskNrNavigation_ZnoseCmt.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_MDate_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.MDate.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Measure1_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Measure1.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Measure2_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Measure2.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Measure3_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Measure3.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Messages_CreateReportFailed {
            get {
                return ResourceManager.GetString("ToolAssemblies.Messages.CreateReportFailed", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Messages_LoadContentFailed {
            get {
                return ResourceManager.GetString("ToolAssemblies.Messages.LoadContentFailed", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Messages_QueryReportTemplatesFailed {
            get {
                return ResourceManager.GetString("ToolAssemblies.Messages.QueryReportTemplatesFailed", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Messages_SaveUserConfigurationFailed {
            get {
                return ResourceManager.GetString("ToolAssemblies.Messages.SaveUserConfigurationFailed", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Msign_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Msign.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_NameDesign_Placeholder {
            get {
                return ResourceManager.GetString("ToolAssemblies.NameDesign.Placeholder", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_NonMetric_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.NonMetric.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_NoReports_MenuItem {
            get {
                return ResourceManager.GetString("ToolAssemblies.NoReports.MenuItem", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_NoteTool_NoteText_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.NoteTool_NoteText.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_NumberMeasurePoints_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.NumberMeasurePoints.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Orientation_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Orientation.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_P_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.P.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Page_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Page.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Preferred_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Preferred.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Price_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Price.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Prog1_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Prog1.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Prog2_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Prog2.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Prog3_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Prog3.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_R1_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.R1.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_R1max_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.R1max.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_R1measured_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.R1measured.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_R1min_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.R1min.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Range1_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Range1.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Range2_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Range2.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Range3_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Range3.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Rcoll_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Rcoll.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Rctool_Status_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Rctool_Status.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Remark_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Remark.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_ReplacedBy_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.ReplacedBy.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Reports_SystemReports_Header {
            get {
                return ResourceManager.GetString("ToolAssemblies.Reports.SystemReports.Header", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Search_Text {
            get {
                return ResourceManager.GetString("ToolAssemblies.Search.Text", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchField_Class {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchField.Class", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchField_Description {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchField.Description", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchField_Design {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchField.Design", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchField_General {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchField.General", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchField_MachineType {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchField.MachineType", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchField_OldName {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchField.OldName", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchField_TNumber {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchField.TNumber", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SearchModal_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.SearchModal.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Sense_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Sense.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SiemensType_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.SiemensType.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Size_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Size.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Sort_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Sort.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_SpecialAdapter_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.SpecialAdapter.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_StockState_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.StockState.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_StockStateNavigation_Caption_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.StockStateNavigation_Caption.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Stype_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Stype.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Teeth_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Teeth.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_TNumber_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.TNumber.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_ToolInfoLink_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.ToolInfoLink.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_ToolInfoLink1_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.ToolInfoLink1.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_ToolInfoLink2_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.ToolInfoLink2.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_ToolInfoLink3_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.ToolInfoLink3.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_ToolLife_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.ToolLife.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Transferred_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Transferred.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_UserId_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.UserId.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_UserReports_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.UserReports.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_V2_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.V2.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_V3_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.V3.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Virtual_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Virtual.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_WarningThreshold_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.WarningThreshold.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Weight_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Weight.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Width_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Width.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Wk_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Wk.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_X1_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.X1.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_X1a_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.X1a.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_X1max_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.X1max.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_X1min_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.X1min.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_X2_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.X2.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_X2a_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.X2a.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_X3_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.X3.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Xc_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Xc.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z0_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z0.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z1_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z1.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z1a_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z1a.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z1max_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z1max.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z1min_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z1min.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z2_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z2.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z2a_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z2a.Title", resourceCulture);
            }
        }
        
        public static string ToolAssemblies_Z3_Title {
            get {
                return ResourceManager.GetString("ToolAssemblies.Z3.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_Cancel_Button {
            get {
                return ResourceManager.GetString("ToolLists.Cancel.Button", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Cancel_Button {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Cancel.Button", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Descript_Label {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Descript.Label", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Descript_Placeholder {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Descript.Placeholder", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Failed_Message {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Failed.Message", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Ident_Label {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Ident.Label", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Ident_Placeholder {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Ident.Placeholder", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_IdentRequired_Message {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.IdentRequired.Message", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Machine_Label {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Machine.Label", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Machine_None {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Machine.None", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Ok_Button {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Ok.Button", resourceCulture);
            }
        }
        
        public static string ToolLists_CreateToolList_Title {
            get {
                return ResourceManager.GetString("ToolLists.CreateToolList.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_Descript_Title {
            get {
                return ResourceManager.GetString("ToolLists.Descript.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_FileName_Title {
            get {
                return ResourceManager.GetString("ToolLists.FileName.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_Gdate_Title {
            get {
                return ResourceManager.GetString("ToolLists.Gdate.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_Gsign_Title {
            get {
                return ResourceManager.GetString("ToolLists.Gsign.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_Ident_Title {
            get {
                return ResourceManager.GetString("ToolLists.Ident.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_InfoLink_Title {
            get {
                return ResourceManager.GetString("ToolLists.InfoLink.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_IsJobToolList_Title {
            get {
                return ResourceManager.GetString("ToolLists.IsJobToolList.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNr_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNr.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_Code_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_Code.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_Id_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_Id.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_Nr_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_Nr.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_OwnerNr_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_OwnerNr.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Currency_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Currency.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr1_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr1.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr2_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr2.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr3_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr3.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr4_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Daddr4.Title", resourceCulture);
            }
        }
        
        public static string ToolLists_MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Dcond_Title {
            get {
                return ResourceManager.GetString("ToolLists.MachineNrNavigation_MatchCNavigation_OwnerNrNavigation_Dcond.Title", resourceCulture);
            }
        }
    }
}
