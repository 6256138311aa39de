/*
 * Shows a converter for one UnitGroup, laid out in a two-column table: the left side holds the
 * input box, a unit-name label and a unit list, and the right side holds a read-only result box, a
 * label and a list. Both lists hold the group's Unit objects in the group's order, so a selected
 * index is also the index into group.units that Convert takes. Changing either selection or the
 * input text runs RecalculateNeeded, which writes the converted value or a status word into the
 * result box. FromUnitChanged and ToUnitChanged keep the unit labels in step with the selections.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace AutomationToolbar
{
    class UnitGroupTabPage : TabPage
    {
        TableLayoutPanel table_layout;
        Panel from_panel;
        Panel to_panel;
        ListBox from_listbox;
        ListBox to_listbox;
        Label from_label;
        Label to_label;
        Label from_unit_label;
        Label to_unit_label;
        TextBox from_textbox;
        TextBox to_textbox;

        /// <summary>
        /// The same UnitGroup object that Form1 keeps in its list; indexes from the listboxes are
        /// used directly on its units list.
        /// </summary>
        UnitGroup group;


        /// <summary>
        /// Handles selection changes on both lists and text changes in the input box. Checks run in
        /// order: a missing selection blanks the result, unparsable input shows "Invalid", and an
        /// exception from the conversion shows "Error!". Example: converting input 100 from a unit
        /// with Slope 1 and Intercept 0 to one with Slope 1.8 and Intercept 32 gives (100 - 0) / 1
        /// = 100, then 100 × 1.8 + 32 = 212.
        /// </summary>
        protected void RecalculateNeeded(object sender, EventArgs e)
        {
            double val, result;
            int fromUnit = from_listbox.SelectedIndex;
            int toUnit = to_listbox.SelectedIndex;

            // SelectedIndex is -1 with no selection, which is the lasting state for a group
            // without units, because the constructor selects only when items exist.
            if ((fromUnit < 0) || (toUnit < 0))
            {
                to_textbox.Text = "";
                return;
            }

            // TryParse follows the current culture's number format; empty text also fails here.
            if (!double.TryParse(from_textbox.Text, out val))
            {
                to_textbox.Text = "Invalid";
                return;
            }

            // An index outside group.units throws inside this block and is reported as "Error!"
            // rather than escaping the event handler.
            try
            {
                result = group.Convert(val, fromUnit, toUnit);
                // Unit labels are refreshed here as well as in ToUnitChanged and FromUnitChanged.
                to_unit_label.Text = group.units[toUnit].Name;
                from_unit_label.Text = group.units[fromUnit].Name;
            }
            catch
            {
                to_textbox.Text = "Error!";
                return;
            }
            // G10 keeps up to ten significant digits: 1/3 shows as 0.3333333333 and 212.0 as 212.
            to_textbox.Text = result.ToString("G10");
        }

        /// <summary>
        /// Builds and lays out the controls first, then fills the lists, then attaches handlers,
        /// and last selects the first unit so the handlers produce an initial result.
        /// </summary>
        public UnitGroupTabPage(UnitGroup group)
        {
            this.group = group;

            table_layout = new System.Windows.Forms.TableLayoutPanel();
            from_panel = new System.Windows.Forms.Panel();
            to_panel = new System.Windows.Forms.Panel();
            from_listbox = new System.Windows.Forms.ListBox();
            to_listbox = new System.Windows.Forms.ListBox();
            from_label = new System.Windows.Forms.Label();
            to_label = new System.Windows.Forms.Label();
            from_unit_label = new System.Windows.Forms.Label();
            to_unit_label = new System.Windows.Forms.Label();
            from_textbox = new System.Windows.Forms.TextBox();
            to_textbox = new System.Windows.Forms.TextBox();
            // Layout is suspended on the page and its containers while properties are set and
            // resumed at the end, so layout runs after everything is in place.
            this.SuspendLayout();
            table_layout.SuspendLayout();
            from_panel.SuspendLayout();
            to_panel.SuspendLayout();

            this.Controls.Add(this.table_layout);
            this.Location = new System.Drawing.Point(4, 4);
            // Control names are prefixed with the group name so controls on different tabs get
            // different names.
            this.Name = group.Name + "TabPage";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(590, 307);
            this.TabIndex = 0;
            this.Text = group.Name;
            this.UseVisualStyleBackColor = true;
            // 
            // table_layout
            // 
            this.table_layout.ColumnCount = 2;
            // Two 50% columns split the page width evenly between the from and to panels.
            this.table_layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table_layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // Column 0 holds the input side, column 1 the result side.
            this.table_layout.Controls.Add(this.from_panel, 0, 0);
            this.table_layout.Controls.Add(this.to_panel, 1, 0);
            this.table_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table_layout.Location = new System.Drawing.Point(3, 3);
            this.table_layout.Name = group.Name + "TableLayout";
            this.table_layout.RowCount = 1;
            this.table_layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table_layout.Size = new System.Drawing.Size(584, 301);
            this.table_layout.TabIndex = 0;
            // 
            // from_panel
            // 
            this.from_panel.Controls.Add(this.from_label);
            this.from_panel.Controls.Add(this.from_unit_label);
            this.from_panel.Controls.Add(this.from_textbox);
            this.from_panel.Controls.Add(this.from_listbox);
            this.from_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.from_panel.Location = new System.Drawing.Point(3, 3);
            this.from_panel.Name = group.Name + "FromPanel";
            this.from_panel.Size = new System.Drawing.Size(286, 305);
            this.from_panel.TabIndex = 0;
            // 
            // to_panel
            // 
            this.to_panel.Controls.Add(this.to_label);
            this.to_panel.Controls.Add(this.to_unit_label);
            this.to_panel.Controls.Add(this.to_textbox);
            this.to_panel.Controls.Add(this.to_listbox);
            this.to_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.to_panel.Location = new System.Drawing.Point(295, 3);
            this.to_panel.Name = group.Name + "ToPanel";
            this.to_panel.Size = new System.Drawing.Size(286, 305);
            this.to_panel.TabIndex = 1;
            // 
            // from_listbox
            // 
            this.from_listbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.from_listbox.FormattingEnabled = true;
            this.from_listbox.ItemHeight = 16;
            this.from_listbox.Location = new System.Drawing.Point(14, 51);
            this.from_listbox.Name = group.Name + "FromUnitListBox";
            this.from_listbox.Size = new System.Drawing.Size(260, 248);
            this.from_listbox.TabIndex = 0;
            // 
            // from_textbox
            // 
            this.from_textbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.from_textbox.Location = new System.Drawing.Point(59, 13);
            this.from_textbox.Name = group.Name + "FromValueEntry";
            this.from_textbox.Size = new System.Drawing.Size(119, 22);
            this.from_textbox.TabIndex = 1;
            // The input starts at 1, so the first result shows the value of one source unit in the
            // target unit.
            this.from_textbox.Text = "1";

            // 
            // from_label
            // 
            this.from_label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.from_label.AutoSize = true;
            this.from_label.Location = new System.Drawing.Point(14, 15);
            this.from_label.Name = group.Name + "FromLabel";
            this.from_label.Size = new System.Drawing.Size(40, 17);
            this.from_label.TabIndex = 2;
            this.from_label.Text = "From";
            // 
            // from_unit_label
            // 
            this.from_unit_label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.from_unit_label.AutoSize = true;
            this.from_unit_label.Location = new System.Drawing.Point(193, 15);
            this.from_unit_label.Name = group.Name + "FromUnitLabel";
            this.from_unit_label.Size = new System.Drawing.Size(46, 17);
            this.from_unit_label.TabIndex = 2;
            // Unit labels start empty and get a name once a unit is selected.
            this.from_unit_label.Text = "";
            // 
            // to_listbox
            // 
            this.to_listbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.to_listbox.FormattingEnabled = true;
            this.to_listbox.ItemHeight = 16;
            this.to_listbox.Location = new System.Drawing.Point(14, 51);
            this.to_listbox.Name = group.Name + "ToUnitListBox";
            this.to_listbox.Size = new System.Drawing.Size(260, 248);
            this.to_listbox.TabIndex = 0;
            // 
            // to_textbox
            // 
            this.to_textbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.to_textbox.Location = new System.Drawing.Point(49, 13);
            this.to_textbox.Name = group.Name + "ToValueEntry";
            this.to_textbox.Size = new System.Drawing.Size(129, 18);
            this.to_textbox.TabIndex = 1;
            // Read-only because RecalculateNeeded is its only writer.
            this.to_textbox.ReadOnly = true;
            // 
            // to_label
            // 
            this.to_label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.to_label.AutoSize = true;
            this.to_label.Location = new System.Drawing.Point(14, 15);
            this.to_label.Name = group.Name + "ToLabel";
            this.to_label.Size = new System.Drawing.Size(30, 17);
            this.to_label.TabIndex = 2;
            this.to_label.Text = "To";
            // 
            // to_unit_label
            // 
            this.to_unit_label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.to_unit_label.AutoSize = true;
            this.to_unit_label.Location = new System.Drawing.Point(193, 15);
            this.to_unit_label.Name = group.Name + "ToUnitLabel";
            this.to_unit_label.Size = new System.Drawing.Size(46, 17);
            this.to_unit_label.TabIndex = 2;
            this.to_unit_label.Text = "";

            this.ResumeLayout(false);
            
            this.table_layout.ResumeLayout(false);
            this.from_panel.ResumeLayout(false);
            this.from_panel.PerformLayout();
            this.to_panel.ResumeLayout(false);
            this.to_panel.ResumeLayout(false);

            // DisplayMember makes each list show the Unit's Name property instead of the object's
            // ToString text.
            to_listbox.DisplayMember = "Name";
            from_listbox.DisplayMember = "Name";
            // Adding the same Unit objects to both lists in group order keeps list index i equal
            // to group.units[i].
            foreach (Unit unit in group.units)
            {
                to_listbox.Items.Add( unit );
                from_listbox.Items.Add( unit );
            }
            
            // Delegates run in subscription order, so the conversion is recomputed before the
            // label handler runs.
            from_listbox.SelectedIndexChanged += new EventHandler(RecalculateNeeded);
            from_listbox.SelectedIndexChanged += new EventHandler(FromUnitChanged);

            to_listbox.SelectedIndexChanged += new EventHandler(RecalculateNeeded);
            to_listbox.SelectedIndexChanged += new EventHandler(ToUnitChanged);

            // Each edit of the input text reruns the conversion.
            from_textbox.TextChanged += new EventHandler(RecalculateNeeded);

            // Selecting after the handlers are attached makes them fire. Setting the to list first
            // runs RecalculateNeeded while the from list is still at -1, which blanks the result.
            // Setting the from list then reruns it with both lists selected, converting 1 from the
            // first unit into itself. An empty group skips this, leaving both lists unselected and
            // the result blank.
            if (to_listbox.Items.Count > 0)
            {
                to_listbox.SelectedIndex = 0;
                from_listbox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Mirrors the target list's selection in the unit label, clearing it when nothing is
        /// selected.
        /// </summary>
        private void ToUnitChanged(object sender, EventArgs e)
        {
            int i = to_listbox.SelectedIndex;
            if (i < 0)
            {
                to_unit_label.Text = "";
                return;
            }
            to_unit_label.Text = group.units[i].Name;
        }

        /// <summary>
        /// Same as ToUnitChanged, for the source list and its label.
        /// </summary>
        private void FromUnitChanged(object sender, EventArgs e)
        {
            int i = from_listbox.SelectedIndex;
            if (i < 0)
            {
                from_unit_label.Text = "";
                return;
            }
            from_unit_label.Text = group.units[i].Name;
        }
    }
}
