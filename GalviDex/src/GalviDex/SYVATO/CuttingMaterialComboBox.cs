/*
 * A combo box lists cutting materials from the CutMat table, showing the selection text with ID as
 * value. InitializeDataSource must run before the ID lookups, because they cast DataSource to
 * DataTable. The selection can be set or read by ID, and -1 means none.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.SYVATO
{
    /// <summary>
    /// Combobox für die Schneidstoffe
    /// </summary>
    public class CuttingMaterialComboBox : ComboBox
    {
        private WTDataSet WTDS;
        private IContainer components;

        public CuttingMaterialComboBox()
        {
            InitializeComponent();
        }

        public void InitializeDataSource(WTDataProvider wtdp)
        {
            // These column aliases fix the names Descript, Beschreibung and ID that DisplayMember,
            // ValueMember and the getters rely on.
            WTDS = wtdp.OpenDataset("SELECT [Auswahl Text] AS Descript, Beschreibung, ID FROM CutMat;");

            DataSource = WTDS.DataSet.Tables["WTTable"];
            DisplayMember = "Descript";
            ValueMember = "ID";
        }

        private int GetIndexById(int id)
        {
            foreach (DataRow r in ((DataTable)DataSource).Rows)
            {
                if ((int)r["ID"] == id)
                    return ((DataTable)DataSource).Rows.IndexOf(r);
            }
            // An unknown id yields -1, so SetSelectedIndexById then clears the selection.
            return -1;
        }
        public void SetSelectedIndexById(int id)
        {
            SelectedIndex = GetIndexById(id);
        }

        public int GetSelectedID()
        {
            if (SelectedItem == null)
            {
                return -1;
            }
            // SelectedItem is a DataRowView because the control is bound to a DataTable.
            return (int)(((System.Data.DataRowView)SelectedItem)["ID"]);
        }

        public string GetSelectedBeschreibung()
        {
            if (SelectedItem == null)
            {
                return "";
            }
            return (string)(((System.Data.DataRowView)SelectedItem)["Beschreibung"]);
        }

        /// <summary>
        /// The finalizer releases the dataset opened by InitializeDataSource.
        /// </summary>
        ~CuttingMaterialComboBox()
        {
            if (WTDS != null)
            {
                WTDS.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
