namespace LanriNor.Mobile.Client.Domain.Localization {
    public partial class Translations {
        
        /// <summary>
        ///   Looks up a localized string similar to AdjDM.
        /// </summary>
        public static string ComponentDetail_Field_AdjDM {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.AdjDM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AdjZ.
        /// </summary>
        public static string ComponentDetail_Field_AdjZ {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.AdjZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anzahl.
        /// </summary>
        public static string ComponentDetail_Field_Anzahl {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Anzahl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application note.
        /// </summary>
        public static string ComponentDetail_Field_ApplicationNote {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ApplicationNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ArcInfluence.
        /// </summary>
        public static string ComponentDetail_Field_ArcInfluence {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ArcInfluence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ArcInfluenceBi.
        /// </summary>
        public static string ComponentDetail_Field_ArcInfluenceBi {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ArcInfluenceBi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ArcInfluenceX.
        /// </summary>
        public static string ComponentDetail_Field_ArcInfluenceX {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ArcInfluenceX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ArcInfluenceZ.
        /// </summary>
        public static string ComponentDetail_Field_ArcInfluenceZ {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ArcInfluenceZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assembly note.
        /// </summary>
        public static string ComponentDetail_Field_AssemblyNote {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.AssemblyNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BookingType.
        /// </summary>
        public static string ComponentDetail_Field_BookingType {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.BookingType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CArc.
        /// </summary>
        public static string ComponentDetail_Field_CArc {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.CArc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CenterCut.
        /// </summary>
        public static string ComponentDetail_Field_CenterCut {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.CenterCut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CFreeArc.
        /// </summary>
        public static string ComponentDetail_Field_CFreeArc {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.CFreeArc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Classes.
        /// </summary>
        public static string ComponentDetail_Field_Classes {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Classes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CLength.
        /// </summary>
        public static string ComponentDetail_Field_CLength {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.CLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ClutchC.
        /// </summary>
        public static string ComponentDetail_Field_ClutchC {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ClutchC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CMainArc.
        /// </summary>
        public static string ComponentDetail_Field_CMainArc {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.CMainArc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coolent.
        /// </summary>
        public static string ComponentDetail_Field_Coolent {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Coolent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRadius.
        /// </summary>
        public static string ComponentDetail_Field_CRadius {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.CRadius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creator.
        /// </summary>
        public static string ComponentDetail_Field_Creator {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Creator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cutter.
        /// </summary>
        public static string ComponentDetail_Field_Cutter {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Cutter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CWidth.
        /// </summary>
        public static string ComponentDetail_Field_CWidth {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.CWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delivery Time.
        /// </summary>
        public static string ComponentDetail_Field_DeliveryTime {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.DeliveryTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string ComponentDetail_Field_Descript {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Descript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design.
        /// </summary>
        public static string ComponentDetail_Field_Design {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Design", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Din-norm.
        /// </summary>
        public static string ComponentDetail_Field_DinNorm {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.DinNorm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dmc.
        /// </summary>
        public static string ComponentDetail_Field_Dmc {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Dmc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMChange.
        /// </summary>
        public static string ComponentDetail_Field_DMChange {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.DMChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMConflict.
        /// </summary>
        public static string ComponentDetail_Field_DMConflict {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.DMConflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMMax.
        /// </summary>
        public static string ComponentDetail_Field_DMMax {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.DMMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMMin.
        /// </summary>
        public static string ComponentDetail_Field_DMMin {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.DMMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMNose.
        /// </summary>
        public static string ComponentDetail_Field_DMNose {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.DMNose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Editor.
        /// </summary>
        public static string ComponentDetail_Field_Editor {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Editor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Übersetzung max.
        /// </summary>
        public static string ComponentDetail_Field_GearRatiMax {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.GearRatiMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Übersetzung min.
        /// </summary>
        public static string ComponentDetail_Field_GearRatiMin {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.GearRatiMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Übersetzung.
        /// </summary>
        public static string ComponentDetail_Field_GearRev {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.GearRev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GroupName.
        /// </summary>
        public static string ComponentDetail_Field_GroupName {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.GroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id.
        /// </summary>
        public static string ComponentDetail_Field_Id {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info link.
        /// </summary>
        public static string ComponentDetail_Field_InfoLink {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.InfoLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is unique.
        /// </summary>
        public static string ComponentDetail_Field_IsUnique {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.IsUnique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is used in warehouse.
        /// </summary>
        public static string ComponentDetail_Field_IsUsedInWarehouse {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.IsUsedInWarehouse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Price.
        /// </summary>
        public static string ComponentDetail_Field_LastPrice {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.LastPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        public static string ComponentDetail_Field_Length {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logged.
        /// </summary>
        public static string ComponentDetail_Field_Logged {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Logged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass.
        /// </summary>
        public static string ComponentDetail_Field_Mass {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Mass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match C1.
        /// </summary>
        public static string ComponentDetail_Field_MatchC1 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.MatchC1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match C2.
        /// </summary>
        public static string ComponentDetail_Field_MatchC2 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.MatchC2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match C3.
        /// </summary>
        public static string ComponentDetail_Field_MatchC3 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.MatchC3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match M.
        /// </summary>
        public static string ComponentDetail_Field_MatchM {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.MatchM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max.
        /// </summary>
        public static string ComponentDetail_Field_Max {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max. Spindeldrehzahl.
        /// </summary>
        public static string ComponentDetail_Field_MaxSpindleSpe {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.MaxSpindleSpe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure point.
        /// </summary>
        public static string ComponentDetail_Field_MeasurePoint {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.MeasurePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mid.
        /// </summary>
        public static string ComponentDetail_Field_Mid {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Mid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min.
        /// </summary>
        public static string ComponentDetail_Field_Min {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        public static string ComponentDetail_Field_Modified {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modus.
        /// </summary>
        public static string ComponentDetail_Field_Modus {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Modus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MultiC.
        /// </summary>
        public static string ComponentDetail_Field_MultiC {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.MultiC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name Giving.
        /// </summary>
        public static string ComponentDetail_Field_NameGiving {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.NameGiving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neck dia.
        /// </summary>
        public static string ComponentDetail_Field_NeckDia {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.NeckDia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NonMetric.
        /// </summary>
        public static string ComponentDetail_Field_NonMetric {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.NonMetric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        public static string ComponentDetail_Field_Note {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nr.
        /// </summary>
        public static string ComponentDetail_Field_Nr {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Nr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order Quantity.
        /// </summary>
        public static string ComponentDetail_Field_OrderQuantity {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.OrderQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other standard.
        /// </summary>
        public static string ComponentDetail_Field_OtherStandard {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.OtherStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Owner.
        /// </summary>
        public static string ComponentDetail_Field_Owner {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Owner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Package size.
        /// </summary>
        public static string ComponentDetail_Field_PackageSize {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.PackageSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preferred.
        /// </summary>
        public static string ComponentDetail_Field_Preferred {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Preferred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recorded.
        /// </summary>
        public static string ComponentDetail_Field_Recorded {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Recorded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording area.
        /// </summary>
        public static string ComponentDetail_Field_RecordingArea {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.RecordingArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sense of cut.
        /// </summary>
        public static string ComponentDetail_Field_Sense {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Sense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drehsinn.
        /// </summary>
        public static string ComponentDetail_Field_Sort {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Sort", resourceCulture);
            }
        }
        
        public static string ComponentDetail_Field_SpinArc {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.SpinArc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpinDir.
        /// </summary>
        public static string ComponentDetail_Field_SpinDir {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.SpinDir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard.
        /// </summary>
        public static string ComponentDetail_Field_Standard {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lagermaximum.
        /// </summary>
        public static string ComponentDetail_Field_StockMax {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.StockMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lagerminimum.
        /// </summary>
        public static string ComponentDetail_Field_StockMin {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.StockMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage location.
        /// </summary>
        public static string ComponentDetail_Field_StorageLocation {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.StorageLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Teeth.
        /// </summary>
        public static string ComponentDetail_Field_Teeth {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Teeth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uid.
        /// </summary>
        public static string ComponentDetail_Field_Uid {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Uid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unr.
        /// </summary>
        public static string ComponentDetail_Field_Unr {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Unr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Length.
        /// </summary>
        public static string ComponentDetail_Field_UseLength {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.UseLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User1.
        /// </summary>
        public static string ComponentDetail_Field_User1 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User2.
        /// </summary>
        public static string ComponentDetail_Field_User2 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User3.
        /// </summary>
        public static string ComponentDetail_Field_User3 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User4.
        /// </summary>
        public static string ComponentDetail_Field_User4 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User5.
        /// </summary>
        public static string ComponentDetail_Field_User5 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User6.
        /// </summary>
        public static string ComponentDetail_Field_User6 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User7.
        /// </summary>
        public static string ComponentDetail_Field_User7 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User8.
        /// </summary>
        public static string ComponentDetail_Field_User8 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User9.
        /// </summary>
        public static string ComponentDetail_Field_User9 {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.User9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weight.
        /// </summary>
        public static string ComponentDetail_Field_Weight {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Weight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XInfluence.
        /// </summary>
        public static string ComponentDetail_Field_XInfluence {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.XInfluence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yinfluence.
        /// </summary>
        public static string ComponentDetail_Field_Yinfluence {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.Yinfluence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZConflict.
        /// </summary>
        public static string ComponentDetail_Field_ZConflict {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ZConflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZInfluence.
        /// </summary>
        public static string ComponentDetail_Field_ZInfluence {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ZInfluence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZMax.
        /// </summary>
        public static string ComponentDetail_Field_ZMax {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ZMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZMin.
        /// </summary>
        public static string ComponentDetail_Field_ZMin {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ZMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ZNose.
        /// </summary>
        public static string ComponentDetail_Field_ZNose {
            get {
                return ResourceManager.GetString("ComponentDetail.Field.ZNose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geometrie.
        /// </summary>
        public static string ComponentDetail_Geometry1_Title {
            get {
                return ResourceManager.GetString("ComponentDetail.Geometry1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geometrie.
        /// </summary>
        public static string ComponentDetail_Geometry2_Title {
            get {
                return ResourceManager.GetString("ComponentDetail.Geometry2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bild A.
        /// </summary>
        public static string ComponentDetail_ImageViewer_InfoLink1Title {
            get {
                return ResourceManager.GetString("ComponentDetail.ImageViewer.InfoLink1Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bild B.
        /// </summary>
        public static string ComponentDetail_ImageViewer_MaskSubPicTitle {
            get {
                return ResourceManager.GetString("ComponentDetail.ImageViewer.MaskSubPicTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vogaufnahme.
        /// </summary>
        public static string ComponentDetail_ImageViewer_Title {
            get {
                return ResourceManager.GetString("ComponentDetail.ImageViewer.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infos.
        /// </summary>
        public static string ComponentDetail_Info_Title {
            get {
                return ResourceManager.GetString("ComponentDetail.Info.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No status changes found.
        /// </summary>
        public static string ComponentDetail_NoStatusChanges_Text {
            get {
                return ResourceManager.GetString("ComponentDetail.NoStatusChanges.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bestelldaten.
        /// </summary>
        public static string ComponentDetail_OrderData_Title {
            get {
                return ResourceManager.GetString("ComponentDetail.OrderData.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string ComponentDetail_Status_Title {
            get {
                return ResourceManager.GetString("ComponentDetail.Status.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string ComponentDetail_StatusTable_Date {
            get {
                return ResourceManager.GetString("ComponentDetail.StatusTable.Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From.
        /// </summary>
        public static string ComponentDetail_StatusTable_From {
            get {
                return ResourceManager.GetString("ComponentDetail.StatusTable.From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reason.
        /// </summary>
        public static string ComponentDetail_StatusTable_Reason {
            get {
                return ResourceManager.GetString("ComponentDetail.StatusTable.Reason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revision.
        /// </summary>
        public static string ComponentDetail_StatusTable_Revision {
            get {
                return ResourceManager.GetString("ComponentDetail.StatusTable.Revision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string ComponentDetail_StatusTable_To {
            get {
                return ResourceManager.GetString("ComponentDetail.StatusTable.To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string ComponentDetail_StatusTable_User {
            get {
                return ResourceManager.GetString("ComponentDetail.StatusTable.User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schnittwerte.
        /// </summary>
        public static string ComponentDetail_Tab_AD {
            get {
                return ResourceManager.GetString("ComponentDetail.Tab.AD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Montageinfos.
        /// </summary>
        public static string ComponentDetail_Tab_AssemblyInfo {
            get {
                return ResourceManager.GetString("ComponentDetail.Tab.AssemblyInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Geometrie.
        /// </summary>
        public static string ComponentDetail_Tab_Geometry {
            get {
                return ResourceManager.GetString("ComponentDetail.Tab.Geometry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3D-Modell im Vollbild anzeigen.
        /// </summary>
        public static string ComponentDetail_Tooltip_Fullscreen3D {
            get {
                return ResourceManager.GetString("ComponentDetail.Tooltip.Fullscreen3D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zum nächsten Bauteil wechseln.
        /// </summary>
        public static string ComponentDetail_Tooltip_NextEntry {
            get {
                return ResourceManager.GetString("ComponentDetail.Tooltip.NextEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zum vorherigen Bauteil wechseln.
        /// </summary>
        public static string ComponentDetail_Tooltip_PreviousEntry {
            get {
                return ResourceManager.GetString("ComponentDetail.Tooltip.PreviousEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bild A anzeigen.
        /// </summary>
        public static string ComponentDetail_Tooltip_ShowInfoLink1 {
            get {
                return ResourceManager.GetString("ComponentDetail.Tooltip.ShowInfoLink1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bild B anzeigen.
        /// </summary>
        public static string ComponentDetail_Tooltip_ShowMaskSubPic {
            get {
                return ResourceManager.GetString("ComponentDetail.Tooltip.ShowMaskSubPic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3D-Modell anzeigen.
        /// </summary>
        public static string ComponentDetail_Tooltip_View3DModel {
            get {
                return ResourceManager.GetString("ComponentDetail.Tooltip.View3DModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeichnung anzeigen.
        /// </summary>
        public static string ComponentDetail_Tooltip_ViewDrawing {
            get {
                return ResourceManager.GetString("ComponentDetail.Tooltip.ViewDrawing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Userdatenfelder.
        /// </summary>
        public static string ComponentDetail_UserData_Title {
            get {
                return ResourceManager.GetString("ComponentDetail.UserData.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anpassungen.
        /// </summary>
        public static string Components_Adapt_Title {
            get {
                return ResourceManager.GetString("Components.Adapt.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adapter.
        /// </summary>
        public static string Components_Adapter_Title {
            get {
                return ResourceManager.GetString("Components.Adapter.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add on.
        /// </summary>
        public static string Components_AddOn_Title {
            get {
                return ResourceManager.GetString("Components.AddOn.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AdjArc.
        /// </summary>
        public static string Components_AdjArc_Title {
            get {
                return ResourceManager.GetString("Components.AdjArc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AdjDM.
        /// </summary>
        public static string Components_AdjDm_Title {
            get {
                return ResourceManager.GetString("Components.AdjDm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AdjZ.
        /// </summary>
        public static string Components_AdjZ_Title {
            get {
                return ResourceManager.GetString("Components.AdjZ.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Admin-Nr.
        /// </summary>
        public static string Components_AdminNo_Title {
            get {
                return ResourceManager.GetString("Components.AdminNo.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arc&lt;500.
        /// </summary>
        public static string Components_ArcInfluence_Title {
            get {
                return ResourceManager.GetString("Components.ArcInfluence.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ArcInfluenceX.
        /// </summary>
        public static string Components_ArcInfluenceX_Title {
            get {
                return ResourceManager.GetString("Components.ArcInfluenceX.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ArcInfluenceZ.
        /// </summary>
        public static string Components_ArcInfluenceZ_Title {
            get {
                return ResourceManager.GetString("Components.ArcInfluenceZ.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Article-Nr..
        /// </summary>
        public static string Components_ArticleNr_Text {
            get {
                return ResourceManager.GetString("Components.ArticleNr.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verfügbar.
        /// </summary>
        public static string Components_Available_Title {
            get {
                return ResourceManager.GetString("Components.Available.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode-Configuration.
        /// </summary>
        public static string Components_BarcodeConfig_Assemblies_Label {
            get {
                return ResourceManager.GetString("Components.BarcodeConfig.Assemblies.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Components.
        /// </summary>
        public static string Components_BarcodeConfig_Components_Label {
            get {
                return ResourceManager.GetString("Components.BarcodeConfig.Components.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplo.
        /// </summary>
        public static string Components_BarcodeConfig_Duplos_Label {
            get {
                return ResourceManager.GetString("Components.BarcodeConfig.Duplos.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jobs.
        /// </summary>
        public static string Components_BarcodeConfig_Jobs_Label {
            get {
                return ResourceManager.GetString("Components.BarcodeConfig.Jobs.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NC-Folders.
        /// </summary>
        public static string Components_BarcodeConfig_NcFolders_Label {
            get {
                return ResourceManager.GetString("Components.BarcodeConfig.NcFolders.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Barcode-Konfiguration.
        /// </summary>
        public static string Components_BarcodeConfig_Title {
            get {
                return ResourceManager.GetString("Components.BarcodeConfig.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tool-Lists.
        /// </summary>
        public static string Components_BarcodeConfig_ToolLists_Label {
            get {
                return ResourceManager.GetString("Components.BarcodeConfig.ToolLists.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Components_Cancel_Button {
            get {
                return ResourceManager.GetString("Components.Cancel.Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CArc.
        /// </summary>
        public static string Components_Carc_Title {
            get {
                return ResourceManager.GetString("Components.Carc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center cut.
        /// </summary>
        public static string Components_CenterCut_Title {
            get {
                return ResourceManager.GetString("Components.CenterCut.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CFreeArc.
        /// </summary>
        public static string Components_CfreeArc_Title {
            get {
                return ResourceManager.GetString("Components.CfreeArc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Class comment.
        /// </summary>
        public static string Components_ClassComment_Label {
            get {
                return ResourceManager.GetString("Components.ClassComment.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add a comment for this class.
        /// </summary>
        public static string Components_ClassComment_Placeholder {
            get {
                return ResourceManager.GetString("Components.ClassComment.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Classname.
        /// </summary>
        public static string Components_Classname_Label {
            get {
                return ResourceManager.GetString("Components.Classname.Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the classname.
        /// </summary>
        public static string Components_Classname_Placeholder {
            get {
                return ResourceManager.GetString("Components.Classname.Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Class select.
        /// </summary>
        public static string Components_ClassSelect_ButtonTitle {
            get {
                return ResourceManager.GetString("Components.ClassSelect.ButtonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CLength.
        /// </summary>
        public static string Components_Clength_Title {
            get {
                return ResourceManager.GetString("Components.Clength.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ClutchC.
        /// </summary>
        public static string Components_Clutch_Title {
            get {
                return ResourceManager.GetString("Components.Clutch.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CMainArc.
        /// </summary>
        public static string Components_CmainArc_Title {
            get {
                return ResourceManager.GetString("Components.CmainArc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coolent.
        /// </summary>
        public static string Components_Coolent_Title {
            get {
                return ResourceManager.GetString("Components.Coolent.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRadius.
        /// </summary>
        public static string Components_Cradius_Title {
            get {
                return ResourceManager.GetString("Components.Cradius.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cutter.
        /// </summary>
        public static string Components_Cutter_Title {
            get {
                return ResourceManager.GetString("Components.Cutter.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CWidth.
        /// </summary>
        public static string Components_Cwidth_Title {
            get {
                return ResourceManager.GetString("Components.Cwidth.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Components_Descript_Title {
            get {
                return ResourceManager.GetString("Components.Descript.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design.
        /// </summary>
        public static string Components_Design_Title {
            get {
                return ResourceManager.GetString("Components.Design.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export model.
        /// </summary>
        public static string Components_Dialog_Viewer3D_Title {
            get {
                return ResourceManager.GetString("Components.Dialog.Viewer3D.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Din-norm.
        /// </summary>
        public static string Components_Dinnorm_Title {
            get {
                return ResourceManager.GetString("Components.Dinnorm.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dmc.
        /// </summary>
        public static string Components_Dmc_Title {
            get {
                return ResourceManager.GetString("Components.Dmc.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMChange.
        /// </summary>
        public static string Components_Dmchange_Title {
            get {
                return ResourceManager.GetString("Components.Dmchange.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMConflict.
        /// </summary>
        public static string Components_Dmconflict_Title {
            get {
                return ResourceManager.GetString("Components.Dmconflict.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMMax.
        /// </summary>
        public static string Components_Dmmax_Title {
            get {
                return ResourceManager.GetString("Components.Dmmax.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMMin.
        /// </summary>
        public static string Components_Dmmin_Title {
            get {
                return ResourceManager.GetString("Components.Dmmin.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMNose.
        /// </summary>
        public static string Components_Dmnose_Title {
            get {
                return ResourceManager.GetString("Components.Dmnose.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit class.
        /// </summary>
        public static string Components_EditClass_DialogTitle {
            get {
                return ResourceManager.GetString("Components.EditClass.DialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDV-Nr.
        /// </summary>
        public static string Components_EDVNr_Text {
            get {
                return ResourceManager.GetString("Components.EDVNr.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folgenutzung.
        /// </summary>
        public static string Components_Following_Title {
            get {
                return ResourceManager.GetString("Components.Following.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datum geloggt Gdate.
        /// </summary>
        public static string Components_Gdate_Title {
            get {
                return ResourceManager.GetString("Components.Gdate.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GruppenEbene Active.
        /// </summary>
        public static string Components_Group_Active_Title {
            get {
                return ResourceManager.GetString("Components.Group_Active.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GruppenEbene GroupId.
        /// </summary>
        public static string Components_Group_GroupId_Title {
            get {
                return ResourceManager.GetString("Components.Group_GroupId.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GruppenEbene Id.
        /// </summary>
        public static string Components_Group_Id_Title {
            get {
                return ResourceManager.GetString("Components.Group_Id.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GruppenEbene Name1.
        /// </summary>
        public static string Components_Group_Name1_Title {
            get {
                return ResourceManager.GetString("Components.Group_Name1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GruppenEbene Name2.
        /// </summary>
        public static string Components_Group_Name2_Title {
            get {
                return ResourceManager.GetString("Components.Group_Name2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GruppenEbene Nr..
        /// </summary>
        public static string Components_Group_Nr_Title {
            get {
                return ResourceManager.GetString("Components.Group_Nr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Currency.
        /// </summary>
        public static string Components_Group_Owner_Currency_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Currency.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Daddr1.
        /// </summary>
        public static string Components_Group_Owner_Daddr1_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Daddr1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Daddr2.
        /// </summary>
        public static string Components_Group_Owner_Daddr2_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Daddr2.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Daddr3.
        /// </summary>
        public static string Components_Group_Owner_Daddr3_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Daddr3.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Daddr4.
        /// </summary>
        public static string Components_Group_Owner_Daddr4_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Daddr4.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Dcond.
        /// </summary>
        public static string Components_Group_Owner_Dcond_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Dcond.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Description.
        /// </summary>
        public static string Components_Group_Owner_Description_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Description.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Dfax.
        /// </summary>
        public static string Components_Group_Owner_Dfax_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Dfax.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Dname.
        /// </summary>
        public static string Components_Group_Owner_Dname_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Dname.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Dtel.
        /// </summary>
        public static string Components_Group_Owner_Dtel_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Dtel.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Expert.
        /// </summary>
        public static string Components_Group_Owner_Expert_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Expert.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Nr..
        /// </summary>
        public static string Components_Group_Owner_Nr_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Nr.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Oaddr1.
        /// </summary>
        public static string Components_Group_Owner_Oaddr1_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Oaddr1.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Besitzer Oaddr2.
        /// </summary>
        public static string Components_Group_Owner_Oaddr2_Title {
            get {
                return ResourceManager.GetString("Components.Group_Owner_Oaddr2.Title", resourceCulture);
            }
        }
    }
}
