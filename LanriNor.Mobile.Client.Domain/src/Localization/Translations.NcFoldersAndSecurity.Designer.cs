#pragma warning disable CS1591

namespace LanriNor.Mobile.Client.Domain.Localization {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    public partial class Translations {

        public static string NcFolders_Errors_RunSpecialFunction {
            get {
                return ResourceManager.GetString("NcFolders.Errors.RunSpecialFunction", resourceCulture);
            }
        }
        
        public static string NcFolders_Errors_SaveComment {
            get {
                return ResourceManager.GetString("NcFolders.Errors.SaveComment", resourceCulture);
            }
        }
        
        public static string NcFolders_Errors_UpdateNcFolderRevision {
            get {
                return ResourceManager.GetString("NcFolders.Errors.UpdateNcFolderRevision", resourceCulture);
            }
        }
        
        public static string NcFolders_Errors_UpdateNcFolderStatus {
            get {
                return ResourceManager.GetString("NcFolders.Errors.UpdateNcFolderStatus", resourceCulture);
            }
        }
        
        public static string NcFolders_Errors_UpdateRemark {
            get {
                return ResourceManager.GetString("NcFolders.Errors.UpdateRemark", resourceCulture);
            }
        }
        
        public static string NcFolders_Errors_UpdateUrl {
            get {
                return ResourceManager.GetString("NcFolders.Errors.UpdateUrl", resourceCulture);
            }
        }
        
        public static string NcFolders_Errors_UploadPhoto {
            get {
                return ResourceManager.GetString("NcFolders.Errors.UploadPhoto", resourceCulture);
            }
        }
        
        public static string NcFolders_Errors_UploadUrl {
            get {
                return ResourceManager.GetString("NcFolders.Errors.UploadUrl", resourceCulture);
            }
        }
        
        public static string NcFolders_File_Title {
            get {
                return ResourceManager.GetString("NcFolders.File.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_FileName_DialogLabel {
            get {
                return ResourceManager.GetString("NcFolders.FileName.DialogLabel", resourceCulture);
            }
        }
        
        public static string NcFolders_FileRcState_DialogTitle {
            get {
                return ResourceManager.GetString("NcFolders.FileRcState.DialogTitle", resourceCulture);
            }
        }
        
        public static string NcFolders_FileTitle_Label {
            get {
                return ResourceManager.GetString("NcFolders.FileTitle.Label", resourceCulture);
            }
        }
        
        public static string NcFolders_FileTitle_Placeholder {
            get {
                return ResourceManager.GetString("NcFolders.FileTitle.Placeholder", resourceCulture);
            }
        }
        
        public static string NcFolders_FileViewer_Errors_LoadFileContent {
            get {
                return ResourceManager.GetString("NcFolders.FileViewer.Errors.LoadFileContent", resourceCulture);
            }
        }
        
        public static string NcFolders_FileViewer_Errors_LoadPdfContent {
            get {
                return ResourceManager.GetString("NcFolders.FileViewer.Errors.LoadPdfContent", resourceCulture);
            }
        }
        
        public static string NcFolders_FileViewer_Errors_SaveFileContent {
            get {
                return ResourceManager.GetString("NcFolders.FileViewer.Errors.SaveFileContent", resourceCulture);
            }
        }
        
        public static string NcFolders_FileViewer_Errors_SaveHtmlContent {
            get {
                return ResourceManager.GetString("NcFolders.FileViewer.Errors.SaveHtmlContent", resourceCulture);
            }
        }
        
        public static string NcFolders_FileViewer_Info_FileContentSaved {
            get {
                return ResourceManager.GetString("NcFolders.FileViewer.Info.FileContentSaved", resourceCulture);
            }
        }
        
        public static string NcFolders_FileViewer_Info_HtmlContentSaved {
            get {
                return ResourceManager.GetString("NcFolders.FileViewer.Info.HtmlContentSaved", resourceCulture);
            }
        }
        
        public static string NcFolders_FileViewer_Title {
            get {
                return ResourceManager.GetString("NcFolders.FileViewer.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Grid_PagingSummary {
            get {
                return ResourceManager.GetString("NcFolders.Grid.PagingSummary", resourceCulture);
            }
        }
        
        public static string NcFolders_Hint_Text {
            get {
                return ResourceManager.GetString("NcFolders.Hint.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Ident_Text {
            get {
                return ResourceManager.GetString("NcFolders.Ident.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Info_HtmlFileCreated {
            get {
                return ResourceManager.GetString("NcFolders.Info.HtmlFileCreated", resourceCulture);
            }
        }
        
        public static string NcFolders_Info_RcStatusChanged {
            get {
                return ResourceManager.GetString("NcFolders.Info.RcStatusChanged", resourceCulture);
            }
        }
        
        public static string NcFolders_Info_RemarkUpdated {
            get {
                return ResourceManager.GetString("NcFolders.Info.RemarkUpdated", resourceCulture);
            }
        }
        
        public static string NcFolders_Info1_Text {
            get {
                return ResourceManager.GetString("NcFolders.Info1.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Info1_Title {
            get {
                return ResourceManager.GetString("NcFolders.Info1.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Info2_Text {
            get {
                return ResourceManager.GetString("NcFolders.Info2.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Info2_Title {
            get {
                return ResourceManager.GetString("NcFolders.Info2.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Info3_Text {
            get {
                return ResourceManager.GetString("NcFolders.Info3.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Info3_Title {
            get {
                return ResourceManager.GetString("NcFolders.Info3.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Info4_Text {
            get {
                return ResourceManager.GetString("NcFolders.Info4.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Info4_Title {
            get {
                return ResourceManager.GetString("NcFolders.Info4.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Machine_Interface_Export {
            get {
                return ResourceManager.GetString("NcFolders.Machine.Interface.Export", resourceCulture);
            }
        }
        
        public static string NcFolders_Machine_Interface_Import {
            get {
                return ResourceManager.GetString("NcFolders.Machine.Interface.Import", resourceCulture);
            }
        }
        
        public static string NcFolders_Machine_Placeholder {
            get {
                return ResourceManager.GetString("NcFolders.Machine.Placeholder", resourceCulture);
            }
        }
        
        public static string NcFolders_Machine_Text {
            get {
                return ResourceManager.GetString("NcFolders.Machine.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_MachineType_Placeholder {
            get {
                return ResourceManager.GetString("NcFolders.MachineType.Placeholder", resourceCulture);
            }
        }
        
        public static string NcFolders_Modified_Text {
            get {
                return ResourceManager.GetString("NcFolders.Modified.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Modified_Title {
            get {
                return ResourceManager.GetString("NcFolders.Modified.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Name_Title {
            get {
                return ResourceManager.GetString("NcFolders.Name.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_NcfolderStatus_Descript_Title {
            get {
                return ResourceManager.GetString("NcFolders.NcfolderStatus.Descript.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_NcfolderStatus_Nr_Title {
            get {
                return ResourceManager.GetString("NcFolders.NcfolderStatus.Nr.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_NcfolderStatus_Pos_Title {
            get {
                return ResourceManager.GetString("NcFolders.NcfolderStatus.Pos.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_CommandExe_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.CommandExe.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_CommandParams_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.CommandParams.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_CommandToolTip_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.CommandToolTip.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_Descript_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.Descript.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_ExportPath_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.ExportPath.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_FolderNameType_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.FolderNameType.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_FolderNameTypeFixed_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.FolderNameTypeFixed.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_Name_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.Name.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Ncmachine_Nr_Title {
            get {
                return ResourceManager.GetString("NcFolders.Ncmachine.Nr.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_No_Title {
            get {
                return ResourceManager.GetString("NcFolders.No.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_NoReports_Message {
            get {
                return ResourceManager.GetString("NcFolders.NoReports.Message", resourceCulture);
            }
        }
        
        public static string NcFolders_NoteNcfolder_NoteText_Title {
            get {
                return ResourceManager.GetString("NcFolders.NoteNcfolder.NoteText.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_NoteNcfolder_Nr_Title {
            get {
                return ResourceManager.GetString("NcFolders.NoteNcfolder.Nr.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_NoVersionHistory_Message {
            get {
                return ResourceManager.GetString("NcFolders.NoVersionHistory.Message", resourceCulture);
            }
        }
        
        public static string NcFolders_Nr_Title {
            get {
                return ResourceManager.GetString("NcFolders.Nr.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_PartNo_Text {
            get {
                return ResourceManager.GetString("NcFolders.PartNo.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_RCState_Archived_Short {
            get {
                return ResourceManager.GetString("NcFolders.RCState.Archived.Short", resourceCulture);
            }
        }
        
        public static string NcFolders_RCState_Editable_Short {
            get {
                return ResourceManager.GetString("NcFolders.RCState.Editable.Short", resourceCulture);
            }
        }
        
        public static string NcFolders_RCState_Locked_Short {
            get {
                return ResourceManager.GetString("NcFolders.RCState.Locked.Short", resourceCulture);
            }
        }
        
        public static string NcFolders_RCState_Released_Short {
            get {
                return ResourceManager.GetString("NcFolders.RCState.Released.Short", resourceCulture);
            }
        }
        
        public static string NcFolders_RcStateChange_Tooltip {
            get {
                return ResourceManager.GetString("NcFolders.RcStateChange.Tooltip", resourceCulture);
            }
        }
        
        public static string NcFolders_Recorded_Text {
            get {
                return ResourceManager.GetString("NcFolders.Recorded.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Reference_Text {
            get {
                return ResourceManager.GetString("NcFolders.Reference.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_RelDir_Title {
            get {
                return ResourceManager.GetString("NcFolders.RelDir.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Rem_Title {
            get {
                return ResourceManager.GetString("NcFolders.Rem.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Revision_Label {
            get {
                return ResourceManager.GetString("NcFolders.Revision.Label", resourceCulture);
            }
        }
        
        public static string NcFolders_Revision_Text {
            get {
                return ResourceManager.GetString("NcFolders.Revision.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_Revision_Title {
            get {
                return ResourceManager.GetString("NcFolders.Revision.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_RevisionChangeReason_Text {
            get {
                return ResourceManager.GetString("NcFolders.RevisionChangeReason.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_SearchFields_Text {
            get {
                return ResourceManager.GetString("NcFolders.SearchFields.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_StartMachineScript {
            get {
                return ResourceManager.GetString("NcFolders.StartMachineScript", resourceCulture);
            }
        }
        
        public static string NcFolders_Status_Label {
            get {
                return ResourceManager.GetString("NcFolders.Status.Label", resourceCulture);
            }
        }
        
        public static string NcFolders_Status_Placeholder {
            get {
                return ResourceManager.GetString("NcFolders.Status.Placeholder", resourceCulture);
            }
        }
        
        public static string NcFolders_SystemReports_Header {
            get {
                return ResourceManager.GetString("NcFolders.SystemReports.Header", resourceCulture);
            }
        }
        
        public static string NcFolders_TakePhoto_Button {
            get {
                return ResourceManager.GetString("NcFolders.TakePhoto.Button", resourceCulture);
            }
        }
        
        public static string NcFolders_Upload_Button {
            get {
                return ResourceManager.GetString("NcFolders.Upload.Button", resourceCulture);
            }
        }
        
        public static string NcFolders_UploadFile_DialogTitle {
            get {
                return ResourceManager.GetString("NcFolders.UploadFile.DialogTitle", resourceCulture);
            }
        }
        
        public static string NcFolders_UploadFile_DragHint {
            get {
                return ResourceManager.GetString("NcFolders.UploadFile.DragHint", resourceCulture);
            }
        }
        
        public static string NcFolders_UploadFile_Failed {
            get {
                return ResourceManager.GetString("NcFolders.UploadFile.Failed", resourceCulture);
            }
        }
        
        public static string NcFolders_UserIdinserted_Title {
            get {
                return ResourceManager.GetString("NcFolders.UserIdinserted.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_UserReports_Header {
            get {
                return ResourceManager.GetString("NcFolders.UserReports.Header", resourceCulture);
            }
        }
        
        public static string NcFolders_Version_Title {
            get {
                return ResourceManager.GetString("NcFolders.Version.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_VersionHistory_Date_Title {
            get {
                return ResourceManager.GetString("NcFolders.VersionHistory.Date.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_VersionHistory_FromState_Title {
            get {
                return ResourceManager.GetString("NcFolders.VersionHistory.FromState.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_VersionHistory_Reason_Title {
            get {
                return ResourceManager.GetString("NcFolders.VersionHistory.Reason.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_VersionHistory_ToState_Title {
            get {
                return ResourceManager.GetString("NcFolders.VersionHistory.ToState.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_VersionHistory_User_Title {
            get {
                return ResourceManager.GetString("NcFolders.VersionHistory.User.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_VersionHistory_Version_Title {
            get {
                return ResourceManager.GetString("NcFolders.VersionHistory.Version.Title", resourceCulture);
            }
        }
        
        public static string NcFolders_Versions_Label {
            get {
                return ResourceManager.GetString("NcFolders.Versions.Label", resourceCulture);
            }
        }
        
        public static string NcFolders_WorkSeq_Text {
            get {
                return ResourceManager.GetString("NcFolders.WorkSeq.Text", resourceCulture);
            }
        }
        
        public static string NcFolders_WorkSeq_Title {
            get {
                return ResourceManager.GetString("NcFolders.WorkSeq.Title", resourceCulture);
            }
        }
        
        public static string PdfSelect_Title {
            get {
                return ResourceManager.GetString("PdfSelect.Title", resourceCulture);
            }
        }

        public static string SmartBooker_Booking_Successful_Text {
            get {
                return ResourceManager.GetString("SmartBooker.Booking.Successful.Text", resourceCulture);
            }
        }

        public static string SmartBooker_Booking_NothingToBook_Text {
            get {
                return ResourceManager.GetString("SmartBooker.Booking.NothingToBook.Text", resourceCulture);
            }
        }

        public static string SmartBooker_Booking_NotBookable_Text {
            get {
                return ResourceManager.GetString("SmartBooker.Booking.NotBookable.Text", resourceCulture);
            }
        }
        
        public static string PwaUpdater_Text {
            get {
                return ResourceManager.GetString("PwaUpdater.Text", resourceCulture);
            }
        }
        
        public static string PwaUpdater_UpdateBtn_Text {
            get {
                return ResourceManager.GetString("PwaUpdater.UpdateBtn.Text", resourceCulture);
            }
        }
        
        public static string Reports_ShowStandardReport_Label {
            get {
                return ResourceManager.GetString("Reports.ShowStandardReport.Label", resourceCulture);
            }
        }
        
        public static string Security_Columns_AllowStateChange {
            get {
                return ResourceManager.GetString("Security.Columns.AllowStateChange", resourceCulture);
            }
        }
        
        public static string Security_Columns_Assemblies {
            get {
                return ResourceManager.GetString("Security.Columns.Assemblies", resourceCulture);
            }
        }
        
        public static string Security_Columns_AssignedStorageClients {
            get {
                return ResourceManager.GetString("Security.Columns.AssignedStorageClients", resourceCulture);
            }
        }
        
        public static string Security_Columns_AssignedUsers {
            get {
                return ResourceManager.GetString("Security.Columns.AssignedUsers", resourceCulture);
            }
        }
        
        public static string Security_Columns_AvailableStorageClients {
            get {
                return ResourceManager.GetString("Security.Columns.AvailableStorageClients", resourceCulture);
            }
        }
        
        public static string Security_Columns_AvailableUsers {
            get {
                return ResourceManager.GetString("Security.Columns.AvailableUsers", resourceCulture);
            }
        }
        
        public static string Security_Columns_CncJobs {
            get {
                return ResourceManager.GetString("Security.Columns.CncJobs", resourceCulture);
            }
        }
        
        public static string Security_Columns_Component {
            get {
                return ResourceManager.GetString("Security.Columns.Component", resourceCulture);
            }
        }
        
        public static string Security_Columns_CutConditions {
            get {
                return ResourceManager.GetString("Security.Columns.CutConditions", resourceCulture);
            }
        }
        
        public static string Security_Columns_DuploLocations {
            get {
                return ResourceManager.GetString("Security.Columns.DuploLocations", resourceCulture);
            }
        }
        
        public static string Security_Columns_Duplos {
            get {
                return ResourceManager.GetString("Security.Columns.Duplos", resourceCulture);
            }
        }
        
        public static string Security_Columns_EditUsersAndRoles {
            get {
                return ResourceManager.GetString("Security.Columns.EditUsersAndRoles", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_CreateDeleteCutData {
            get {
                return ResourceManager.GetString("Security.Columns.Items.CreateDeleteCutData", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_CreateDeleteLists {
            get {
                return ResourceManager.GetString("Security.Columns.Items.CreateDeleteLists", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_CreateDeleteParts {
            get {
                return ResourceManager.GetString("Security.Columns.Items.CreateDeleteParts", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_CreateDeleteTools {
            get {
                return ResourceManager.GetString("Security.Columns.Items.CreateDeleteTools", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_EditAddress {
            get {
                return ResourceManager.GetString("Security.Columns.Items.EditAddress", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_EditClasses {
            get {
                return ResourceManager.GetString("Security.Columns.Items.EditClasses", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_EditGroups {
            get {
                return ResourceManager.GetString("Security.Columns.Items.EditGroups", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_EditLogisticsSetup {
            get {
                return ResourceManager.GetString("Security.Columns.Items.EditLogisticsSetup", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_EditMachines {
            get {
                return ResourceManager.GetString("Security.Columns.Items.EditMachines", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_PresettingExec {
            get {
                return ResourceManager.GetString("Security.Columns.Items.PresettingExec", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_ReadCutData {
            get {
                return ResourceManager.GetString("Security.Columns.Items.ReadCutData", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_ReadLists {
            get {
                return ResourceManager.GetString("Security.Columns.Items.ReadLists", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_ReadParts {
            get {
                return ResourceManager.GetString("Security.Columns.Items.ReadParts", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_ReadTools {
            get {
                return ResourceManager.GetString("Security.Columns.Items.ReadTools", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_WriteCutData {
            get {
                return ResourceManager.GetString("Security.Columns.Items.WriteCutData", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_WriteLists {
            get {
                return ResourceManager.GetString("Security.Columns.Items.WriteLists", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_WriteParts {
            get {
                return ResourceManager.GetString("Security.Columns.Items.WriteParts", resourceCulture);
            }
        }
        
        public static string Security_Columns_Items_WriteTools {
            get {
                return ResourceManager.GetString("Security.Columns.Items.WriteTools", resourceCulture);
            }
        }
        
        public static string Security_Columns_JobSteps {
            get {
                return ResourceManager.GetString("Security.Columns.JobSteps", resourceCulture);
            }
        }
        
        public static string Security_Columns_RightModifyOtherEntity {
            get {
                return ResourceManager.GetString("Security.Columns.RightModifyOtherEntity", resourceCulture);
            }
        }
        
        public static string Security_Columns_Roles {
            get {
                return ResourceManager.GetString("Security.Columns.Roles", resourceCulture);
            }
        }
        
        public static string Security_Columns_ToolList {
            get {
                return ResourceManager.GetString("Security.Columns.ToolList", resourceCulture);
            }
        }
        
        public static string Security_Inputs_MainMenu_SearchPlaceHolder {
            get {
                return ResourceManager.GetString("Security.Inputs.MainMenu.SearchPlaceHolder", resourceCulture);
            }
        }
        
        public static string Security_Messages_ErrorAssigningStorageClient {
            get {
                return ResourceManager.GetString("Security.Messages.ErrorAssigningStorageClient", resourceCulture);
            }
        }
        
        public static string Security_Messages_ErrorCreatingStorageClients {
            get {
                return ResourceManager.GetString("Security.Messages.ErrorCreatingStorageClients", resourceCulture);
            }
        }
        
        public static string Security_Messages_ErrorDeletingStorageClient {
            get {
                return ResourceManager.GetString("Security.Messages.ErrorDeletingStorageClient", resourceCulture);
            }
        }
        
        public static string Security_Messages_ErrorGetStorageClients {
            get {
                return ResourceManager.GetString("Security.Messages.ErrorGetStorageClients", resourceCulture);
            }
        }
        
        public static string Security_Messages_ErrorRemovingStorageClient {
            get {
                return ResourceManager.GetString("Security.Messages.ErrorRemovingStorageClient", resourceCulture);
            }
        }
        
        public static string Security_Messages_RightNotFound {
            get {
                return ResourceManager.GetString("Security.Messages.RightNotFound", resourceCulture);
            }
        }
        
        public static string Security_Modals_Title_EditUser {
            get {
                return ResourceManager.GetString("Security.Modals.Title.EditUser", resourceCulture);
            }
        }
        
        public static string Security_Modals_Title_NewStorageClientName {
            get {
                return ResourceManager.GetString("Security.Modals.Title.NewStorageClientName", resourceCulture);
            }
        }
        
        public static string Security_Modals_Title_NewUser {
            get {
                return ResourceManager.GetString("Security.Modals.Title.NewUser", resourceCulture);
            }
        }
        
        public static string Security_Modals_UserData_EnterPass {
            get {
                return ResourceManager.GetString("Security.Modals.UserData.EnterPass", resourceCulture);
            }
        }
        
        public static string Security_Modals_UserData_EnterPassAgain {
            get {
                return ResourceManager.GetString("Security.Modals.UserData.EnterPassAgain", resourceCulture);
            }
        }
        
        public static string Security_Modals_UserData_PassNotMatch {
            get {
                return ResourceManager.GetString("Security.Modals.UserData.PassNotMatch", resourceCulture);
            }
        }
        
        public static string Security_Modals_UserData_UserName {
            get {
                return ResourceManager.GetString("Security.Modals.UserData.UserName", resourceCulture);
            }
        }
        
        public static string Security_Page_Title {
            get {
                return ResourceManager.GetString("Security.Page.Title", resourceCulture);
            }
        }
        
        public static string Security_Tabs_DashboardCategory {
            get {
                return ResourceManager.GetString("Security.Tabs.DashboardCategory", resourceCulture);
            }
        }
        
        public static string Security_Tabs_Rights {
            get {
                return ResourceManager.GetString("Security.Tabs.Rights", resourceCulture);
            }
        }
        
        public static string Security_Tabs_StorageClients {
            get {
                return ResourceManager.GetString("Security.Tabs.StorageClients", resourceCulture);
            }
        }
        
        public static string Security_Tabs_Users {
            get {
                return ResourceManager.GetString("Security.Tabs.Users", resourceCulture);
            }
        }
        
        public static string Select_PresettingFile_Text {
            get {
                return ResourceManager.GetString("Select.PresettingFile.Text", resourceCulture);
            }
        }
        
        public static string Settings_Add_Button {
            get {
                return ResourceManager.GetString("Settings.Add.Button", resourceCulture);
            }
        }
        
        public static string Settings_AllowedMov_Action_Label {
            get {
                return ResourceManager.GetString("Settings.AllowedMov.Action.Label", resourceCulture);
            }
        }
        
        public static string Settings_AllowedMov_Delete_Text {
            get {
                return ResourceManager.GetString("Settings.AllowedMov.Delete.Text", resourceCulture);
            }
        }
        
        public static string Settings_AllowedMov_Delete_Title {
            get {
                return ResourceManager.GetString("Settings.AllowedMov.Delete.Title", resourceCulture);
            }
        }
        
        public static string Settings_AllowedMov_From_Label {
            get {
                return ResourceManager.GetString("Settings.AllowedMov.From.Label", resourceCulture);
            }
        }
        
        public static string Settings_AllowedMov_Name_Label {
            get {
                return ResourceManager.GetString("Settings.AllowedMov.Name.Label", resourceCulture);
            }
        }
        
        public static string Settings_AllowedMov_To_Label {
            get {
                return ResourceManager.GetString("Settings.AllowedMov.To.Label", resourceCulture);
            }
        }
        
        public static string Settings_AvailableStorage_Text {
            get {
                return ResourceManager.GetString("Settings.AvailableStorage.Text", resourceCulture);
            }
        }
        
        public static string Settings_Cancel_Button {
            get {
                return ResourceManager.GetString("Settings.Cancel.Button", resourceCulture);
            }
        }
        
        public static string Settings_CostCenter_Button {
            get {
                return ResourceManager.GetString("Settings.CostCenter.Button", resourceCulture);
            }
        }
        
        public static string Settings_CostCenter_Delete_Text {
            get {
                return ResourceManager.GetString("Settings.CostCenter.Delete.Text", resourceCulture);
            }
        }
        
        public static string Settings_CostCenter_Delete_Title {
            get {
                return ResourceManager.GetString("Settings.CostCenter.Delete.Title", resourceCulture);
            }
        }
        
        public static string Settings_CostCenter_Name_Label {
            get {
                return ResourceManager.GetString("Settings.CostCenter.Name.Label", resourceCulture);
            }
        }
        
        public static string Settings_CostCenter_StorageClient_Label {
            get {
                return ResourceManager.GetString("Settings.CostCenter.StorageClient.Label", resourceCulture);
            }
        }
        
        public static string Settings_CostCenter_Type_Label {
            get {
                return ResourceManager.GetString("Settings.CostCenter.Type.Label", resourceCulture);
            }
        }
        
        public static string Settings_Refresh_Button {
            get {
                return ResourceManager.GetString("Settings.Refresh.Button", resourceCulture);
            }
        }
        
        public static string Settings_RefreshPage_Button {
            get {
                return ResourceManager.GetString("Settings.RefreshPage.Button", resourceCulture);
            }
        }
        
        public static string Settings_Roles_Text {
            get {
                return ResourceManager.GetString("Settings.Roles.Text", resourceCulture);
            }
        }
        
        public static string Settings_Save_Button {
            get {
                return ResourceManager.GetString("Settings.Save.Button", resourceCulture);
            }
        }
        
        public static string Settings_Storage_Button {
            get {
                return ResourceManager.GetString("Settings.Storage.Button", resourceCulture);
            }
        }
        
        public static string Settings_Storage_Text {
            get {
                return ResourceManager.GetString("Settings.Storage.Text", resourceCulture);
            }
        }
        
        public static string Settings_Supplier_Delete_Text {
            get {
                return ResourceManager.GetString("Settings.Supplier.Delete.Text", resourceCulture);
            }
        }
        
        public static string Settings_Supplier_Delete_Title {
            get {
                return ResourceManager.GetString("Settings.Supplier.Delete.Title", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_Address_Label {
            get {
                return ResourceManager.GetString("Settings.Suppliers.Address.Label", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_Button {
            get {
                return ResourceManager.GetString("Settings.Suppliers.Button", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_DeliveryCon_Label {
            get {
                return ResourceManager.GetString("Settings.Suppliers.DeliveryCon.Label", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_EMail_Label {
            get {
                return ResourceManager.GetString("Settings.Suppliers.EMail.Label", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_Fax_Label {
            get {
                return ResourceManager.GetString("Settings.Suppliers.Fax.Label", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_Name_Label {
            get {
                return ResourceManager.GetString("Settings.Suppliers.Name.Label", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_Remarks_Label {
            get {
                return ResourceManager.GetString("Settings.Suppliers.Remarks.Label", resourceCulture);
            }
        }
        
        public static string Settings_Suppliers_Tel_Label {
            get {
                return ResourceManager.GetString("Settings.Suppliers.Tel.Label", resourceCulture);
            }
        }
        
        public static string Settings_Transaction_Button {
            get {
                return ResourceManager.GetString("Settings.Transaction.Button", resourceCulture);
            }
        }
        
        public static string Settings_UserFolders_Catalogs {
            get {
                return ResourceManager.GetString("Settings.UserFolders.Catalogs", resourceCulture);
            }
        }
    }
}

#pragma warning restore CS1591
