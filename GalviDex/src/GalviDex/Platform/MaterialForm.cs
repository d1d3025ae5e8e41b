/*
 * Shows a read-only grid listing materials followed by material classes, and reports the chosen
 * row's numbers through DataCommitted. A single window is reused until it is disposed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Platform
{
    public enum MaterialFormPreviewMode { SelectOnly }

    public class MaterialFormResult : EventArgs
    {
        public long? MatNr { get; set; }
        public long? ClassNr { get; set; }
    }

    /// <summary>
    /// Lists the materials and material classes; "Übernehmen" (or a double click) hands the chosen
    /// row to DataCommitted and closes.
    /// </summary>
    public class MaterialForm : Form
    {
        private static MaterialForm Instance;
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private readonly Button btnOk = new Button { Text = "Übernehmen", Dock = DockStyle.Bottom };

        public event EventHandler<MaterialFormResult> DataCommitted;

        public static MaterialForm GetInstance(MaterialFormPreviewMode mode)
        {
            // A disposed window, e.g. one closed after being shown without a modal call, is
            // replaced by a new one, which also reloads the list.
            if (Instance == null || Instance.IsDisposed)
                Instance = new MaterialForm();
            return Instance;
        }

        private MaterialForm()
        {
            Text = "Werkstoff";
            ClientSize = new Size(520, 300);
            Controls.Add(grid);
            Controls.Add(btnOk);
            // Loaded once when the window is built. Class rows carry NULL as MatNr, so a result
            // with MatNr null and ClassNr set means a class was picked.
            grid.DataSource = WTDataProvider.GetInstance().OpenDataTable(
                "SELECT m.Nr AS MatNr, m.MatClassNr AS ClassNr, m.StNr, m.Description, m.Quality FROM Materials m " +
                "UNION ALL SELECT NULL, c.Nr, '', c.Description, c.Quality FROM MatClasses c;");
            btnOk.Click += (s, e) => Commit();
            grid.CellDoubleClick += (s, e) => Commit();
        }

        private void Commit()
        {
            if (grid.CurrentRow == null) return;
            // A grid bound to a DataTable binds to its default view, so each bound item is a
            // DataRowView.
            DataRowView row = (DataRowView)grid.CurrentRow.DataBoundItem;
            if (DataCommitted != null)
                DataCommitted(this, new MaterialFormResult
                {
                    MatNr = row["MatNr"] == DBNull.Value ? (long?)null : Convert.ToInt64(row["MatNr"]),
                    ClassNr = row["ClassNr"] == DBNull.Value ? (long?)null : Convert.ToInt64(row["ClassNr"])
                });
            // Closes even when no handler is attached.
            Close();
        }
    }
}
