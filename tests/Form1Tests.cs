/*
 * Drives Form1 through controls found by name to check three things: conversion between the
 * selected units, that unit groups are written on close, and that an unreadable groups file is
 * left as it was. xUnit runs the constructor and Dispose around each test, so every test starts
 * from a fresh copy of units.xml.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AutomationToolbar.Tests
{
    public class Form1Tests : IDisposable
    {
        // Where Form1 reads and writes its unit groups; the starter file is copied there first.
        static readonly string XmlPath = Application.UserAppDataPath + "\\units.xml";

        public Form1Tests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "units.xml"), XmlPath, true);
        }

        public void Dispose()
        {
            File.Delete(XmlPath);
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Single throws unless exactly one control in the whole nested tree has the name, so a
            // renamed or duplicated control fails here.
            return (T)form.Controls.Find(name, true).Single();
        }

        static string[] TabNames(Form form)
        {
            return Find<TabControl>(form, "UnitsTabControl").TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
        }

        [Fact]
        public void ConvertsTheTypedValueBetweenTheSelectedUnits()
        {
            using (Form form = new Form1())
            {
                ListBox from = Find<ListBox>(form, "TemperatureFromUnitListBox");
                TextBox value = Find<TextBox>(form, "TemperatureFromValueEntry");
                TextBox result = Find<TextBox>(form, "TemperatureToValueEntry");
                // Index 0 as source and 1 as target is Celsius to Fahrenheit, as the label checks
                // show, so 100 gives 212.
                from.SelectedIndex = 0;
                Find<ListBox>(form, "TemperatureToUnitListBox").SelectedIndex = 1;
                value.Text = "100";
                Assert.Equal("212", result.Text);
                Assert.Equal("Celsius", Find<Label>(form, "TemperatureFromUnitLabel").Text);
                Assert.Equal("Fahrenheit", Find<Label>(form, "TemperatureToUnitLabel").Text);

                value.Text = "hot";
                Assert.Equal("Invalid", result.Text);

                // With no source unit selected, the result box is emptied.
                from.SelectedIndex = -1;
                Assert.Equal("", result.Text);
            }
        }

        [Fact]
        public void KeepsTheGroupsFromCloseToTheNextStart()
        {
            Form form = new Form1();
            // The file is deleted after Form1 has read it, so the second Form1 can only find the
            // groups if closing the first wrote them back.
            File.Delete(XmlPath);
            form.Show();
            form.Close();

            using (form = new Form1())
            {
                Assert.Equal(new[] { "Length", "Temperature" }, TabNames(form));
                Find<ListBox>(form, "TemperatureToUnitListBox").SelectedIndex = 2;
                Find<TextBox>(form, "TemperatureFromValueEntry").Text = "0";
                Assert.Equal("273.15", Find<TextBox>(form, "TemperatureToValueEntry").Text);
            }
        }

        [Fact]
        public void KeepsAFileThatCannotBeReadAndSaysSo()
        {
            // A slope of zero makes Form1 reject the file. The test expects a message, no tabs,
            // and the file text unchanged after close.
            string unreadable = File.ReadAllText(XmlPath).Replace("<Slope>0.001</Slope>", "<Slope>0</Slope>");
            File.WriteAllText(XmlPath, unreadable);
            string told = null;
            using (Timer dismiss = new Timer { Interval = 200, Enabled = true })
            {
                // Closes the message box that the constructor shows, and keeps its caption.
                dismiss.Tick += delegate
                {
                    // The constructor waits in the modal message box, whose loop delivers this
                    // tick. Every open form is closed and the caption of the last one is kept.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        told = open.Text;
                        open.Close();
                    }
                };
                Form form = new Form1();
                dismiss.Stop();
                Assert.Equal("Automation Toolbar", told);
                Assert.Empty(TabNames(form));
                form.Show();
                form.Close();
            }
            Assert.Equal(unreadable, File.ReadAllText(XmlPath));
        }
    }
}
