/*
 * Edits a task's parameter values in a grid, with one row for each parameter that is not
 * invisible. Setting Parameters fills the rows in list order and calls Reset to snapshot the shown
 * values. Reading Parameters commits any open edit and copies each row's value back into the same
 * ParameterEntity objects, then returns the whole list, hidden parameters included. IsDirty
 * compares the current cells with the snapshot. Row i of the grid is matched with
 * shownParameters[i] by index, and CheckValue checks a value cell's edit when the user leaves it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;

namespace BELTARIA.Agent.Console.Controls
{
    /// <summary>
    /// The parameters tab of the task dialog: the task's visible parameters with their values.
    /// Each value is checked against its parameter type when the cell is left.
    /// </summary>
    public class TaskParametersControl : BELTARIABasicControl
    {
        /// <summary>
        /// The list as given to the setter. The getter returns this same list, so values written to
        /// its visible entries show up in the caller's objects.
        /// </summary>
        private List<ParameterEntity> parameters;
        /// <summary>
        /// Visible parameters in row order. An entry's index links it to its grid row, so this list
        /// must change only together with the rows.
        /// </summary>
        private List<ParameterEntity> shownParameters = new List<ParameterEntity>();
        /// <summary>
        /// Cell text per row as of the last Reset; IsDirty compares against it.
        /// </summary>
        private List<string> originValues = new List<string>();

        public TaskParametersControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Resource texts replace the designer's header captions when the control loads.
            colName.HeaderText = GeneralResources.TaskParams_Column_Name;
            colType.HeaderText = GeneralResources.TaskParams_Column_Type;
            colValue.HeaderText = GeneralResources.TaskParams_Column_Value;
            lblNote.Text = GeneralResources.TaskParams_Label_Note;
        }

        /// <summary>
        /// Reading the property writes the edited values into the parameters first. Invisible
        /// parameters are not shown and keep their values.
        /// </summary>
        [ReadOnly(true)]
        public List<ParameterEntity> Parameters
        {
            get
            {
                // Commits a cell that is still being edited, so CellValue sees the typed text
                // rather than the old value.
                grdParameters.EndEdit();
                for (int i = 0; i < shownParameters.Count; i++)
                {
                    // An empty or null cell reads as "", so a parameter whose Value was null comes
                    // back as "" after the getter runs.
                    string value = CellValue(i);
                    // Only values that differ are written, which leaves unchanged entities
                    // untouched.
                    if (shownParameters[i].Value != value)
                    {
                        shownParameters[i].Value = value;
                    }
                }
                return parameters;
            }
            set
            {
                parameters = value;
                shownParameters.Clear();
                grdParameters.Rows.Clear();
                if (parameters != null)
                {
                    foreach (ParameterEntity parameter in parameters)
                    {
                        // Invisible parameters get no row but stay in parameters, so the getter
                        // returns them with their values unchanged.
                        if (parameter.Visibility == VisibilityType.Invisible)
                        {
                            continue;
                        }
                        shownParameters.Add(parameter);
                        grdParameters.Rows.Add(parameter.Name, parameter.Type.ToString(), parameter.Value);
                    }
                }
                // With a null list there are no rows and the snapshot is empty, so IsDirty then
                // reports false.
                Reset();
            }
        }

        /// <summary>
        /// The values shown become the ones later edits are compared with.
        /// </summary>
        public void Reset()
        {
            // The same commit as in the getter, so the snapshot includes text the user typed but
            // has not yet left.
            grdParameters.EndEdit();
            originValues.Clear();
            for (int i = 0; i < shownParameters.Count; i++)
            {
                originValues.Add(CellValue(i));
            }
        }

        public bool IsDirty()
        {
            grdParameters.EndEdit();
            // The loop is bounded by both lists, so a row without a snapshot entry is not
            // compared.
            for (int i = 0; i < shownParameters.Count && i < originValues.Count; i++)
            {
                if (CellValue(i) != originValues[i])
                {
                    return true;
                }
            }
            return false;
        }

        private string CellValue(int row)
        {
            object value = grdParameters.Rows[row].Cells[colValue.Index].Value;
            // Maps null to "" so that comparisons with originValues and Value work on plain
            // strings.
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// The message for a value that does not fit the type, or null when it fits. An empty value
        /// fits every type.
        /// </summary>
        internal static string CheckValue(ParameterType type, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            switch (type)
            {
                case ParameterType.Int:
                    int intValue;
                    // Int and Long parse with the current culture: "12" passes and "1.5" fails.
                    // Both types give the same integer message on failure.
                    return int.TryParse(text, out intValue) ? null : GeneralResources.Val_Error_Integer;
                case ParameterType.Long:
                    long longValue;
                    return long.TryParse(text, out longValue) ? null : GeneralResources.Val_Error_Integer;
                case ParameterType.Double:
                    double doubleValue;
                    // Double and Currency parse with the invariant culture, so the decimal mark is
                    // '.'. For Double, "1.5" passes and "1,5" fails. Currency's Number style also
                    // accepts group separators, as in "1,000.50".
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue) ? null : GeneralResources.Val_Error_DataType;
                case ParameterType.Currency:
                    decimal decimalValue;
                    return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue) ? null : GeneralResources.Val_Error_DataType;
                case ParameterType.Boolean:
                    bool boolValue;
                    // Accepts "true" or "false" in any letter case, and also "0" and "1".
                    return bool.TryParse(text, out boolValue) || text == "0" || text == "1" ? null : GeneralResources.Val_Error_DataType;
                case ParameterType.DateTime:
                    DateTime dateValue;
                    // Dates are read with the current culture, so which formats pass depends on
                    // the machine's settings.
                    return DateTime.TryParse(text, out dateValue) ? null : GeneralResources.Val_Error_DateTime;
                default:
                    // Any other parameter type accepts any text.
                    return null;
            }
        }

        private void grdParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the value column of a row backed by a shown parameter is checked; the name and
            // type columns are read-only.
            if (e.ColumnIndex != colValue.Index || e.RowIndex < 0 || e.RowIndex >= shownParameters.Count)
            {
                return;
            }
            // FormattedValue is the text as typed; a null becomes "" and passes.
            string message = CheckValue(shownParameters[e.RowIndex].Type, Convert.ToString(e.FormattedValue));
            if (message != null)
            {
                MessageHelper.ShowError(message);
                // Cancelling keeps focus in the cell, so the user cannot leave it with a value
                // that does not fit the type.
                e.Cancel = true;
            }
        }

        #region Windows Form Designer generated code

        private DataGridView grdParameters;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colValue;
        private Label lblNote;

        private void InitializeComponent()
        {
            this.grdParameters = new DataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colType = new DataGridViewTextBoxColumn();
            this.colValue = new DataGridViewTextBoxColumn();
            this.lblNote = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNote
            // 
            this.lblNote.Dock = DockStyle.Top;
            this.lblNote.Name = "lblNote";
            this.lblNote.Padding = new Padding(3);
            this.lblNote.Size = new Size(450, 36);
            // 
            // grdParameters
            // 
            this.grdParameters.AllowUserToAddRows = false;
            this.grdParameters.AllowUserToDeleteRows = false;
            this.grdParameters.AllowUserToResizeRows = false;
            this.grdParameters.BackgroundColor = Color.White;
            this.grdParameters.Columns.AddRange(new DataGridViewColumn[] { this.colName, this.colType, this.colValue });
            this.grdParameters.Dock = DockStyle.Fill;
            this.grdParameters.MultiSelect = false;
            this.grdParameters.Name = "grdParameters";
            this.grdParameters.RowHeadersVisible = false;
            this.grdParameters.TabIndex = 0;
            this.grdParameters.CellValidating += new DataGridViewCellValidatingEventHandler(this.grdParameters_CellValidating);
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 150;
            // 
            // colType
            // 
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            this.colType.Width = 80;
            // 
            // colValue
            // 
            this.colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            // 
            // TaskParametersControl
            // 
            this.Controls.Add(this.grdParameters);
            this.Controls.Add(this.lblNote);
            this.Name = "TaskParametersControl";
            this.Size = new Size(450, 250);
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
