/*
 * Starts the application by building the hidden main form, showing the splash screen owned by it,
 * and running a message loop tied to no form. The main form appears when the splash closes, and
 * the process exits when the main form closes.
 */
using System;
using System.Windows.Forms;

namespace AutomationToolbar
{
    static class Program
    {
        static Form form1;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            form1 = new Form1();

            Form splash = new SplashScreen();
            splash.FormClosed += new FormClosedEventHandler(splash_FormClosed);
            form1.FormClosed += new FormClosedEventHandler(form1_FormClosed);
            splash.Show(form1);

            // With no main form passed, Run returns only after Application.Exit.
            Application.Run();
        }

        static void splash_FormClosed(object sender, FormClosedEventArgs e)
        {
            form1.Show();
        }

        static void form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }
    }
}
