/*
 * Loads the list of unit groups from units.xml in the per-user application data folder when the
 * form is built, adds one UnitGroupTabPage per group to the tab control, and writes the list back
 * to the same file when the form closes. A missing file starts an empty list. Any other read
 * failure also starts an empty list, but sets keepUnitsFile so the unreadable file is not
 * overwritten on close. The constructor leaves the form hidden for Program to show later.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace AutomationToolbar
{
    public class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;

        private TabControl UnitsTabControl;
        private LinkLabel linkLabel1;

        List<UnitGroup> UnitGroups;
        /// <summary>
        /// One serializer for List&lt;UnitGroup&gt; is used for both loading and saving, so the
        /// file is written in the same shape it is read.
        /// </summary>
        XmlSerializer Serializer;
        bool keepUnitsFile;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.UnitsTabControl = new System.Windows.Forms.TabControl();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // UnitsTabControl
            // 
            this.UnitsTabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.UnitsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UnitsTabControl.Location = new System.Drawing.Point(12, 64);
            this.UnitsTabControl.Name = "UnitsTabControl";
            this.UnitsTabControl.SelectedIndex = 0;
            this.UnitsTabControl.Size = new System.Drawing.Size(598, 379);
            this.UnitsTabControl.TabIndex = 0;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(490, 446);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(120, 17);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.vendor.example";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 472);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.UnitsTabControl);
            this.MinimumSize = new System.Drawing.Size(595, 500);
            this.Name = "Form1";
            this.Text = "Automation Toolbar";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public Form1()
        {
            Serializer = new XmlSerializer(typeof(List<UnitGroup>));
            try
            {
                string xmlPath = Application.UserAppDataPath + "\\units.xml";
                TextReader reader = new StreamReader(xmlPath);
                XmlReaderSettings settings = new XmlReaderSettings();
                // With DTDs prohibited, a document containing one throws and lands in the general
                // catch below; the null resolver stops external resources from being fetched.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                UnitGroups = (Serializer.Deserialize(XmlReader.Create(reader, settings))) as List<UnitGroup>;
                reader.Close();
            }
            catch (FileNotFoundException)
            {
                // On a first run keepUnitsFile stays false, so closing creates the file.
                UnitGroups = new List<UnitGroup>();
            }
            catch (System.Exception ex)
            {
                // An unreadable file is left as it is, not saved over on close.
                keepUnitsFile = true;
                MessageBox.Show("The unit groups could not be read, and units.xml will be left as it is.\n" + ex.Message, "Automation Toolbar");
                UnitGroups = new List<UnitGroup>();
            }
            // UnitsTabControl exists only after InitializeComponent, so tab pages are added after
            // it.
            InitializeComponent();
            foreach (UnitGroup group in UnitGroups)
            {
                AddUnitGroupTabPage(group);
            }
            this.Hide();
        }

        /// <summary>
        /// Adds an item to the UnitGroups tab control.
        /// </summary>
        private void AddUnitGroupTabPage(UnitGroup group)
        {
            TabPage newPage = new UnitGroupTabPage(group);
            UnitsTabControl.Controls.Add(newPage);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save units to XML file
            if (keepUnitsFile)
            {
                return;
            }
            // StreamWriter replaces any existing file with the serialized list.
            string xmlPath = Application.UserAppDataPath + "\\units.xml";
            TextWriter writer = new StreamWriter(xmlPath);
            Serializer.Serialize(writer, UnitGroups);
            writer.Close();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }
    }
}
