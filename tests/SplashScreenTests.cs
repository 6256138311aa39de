/*
 * Shows a splash screen and pumps messages until it reports closing or ten seconds pass. Parallel
 * test runs are turned off for the assembly, so the form tests run one at a time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutomationToolbar.Tests
{
    public class SplashScreenTests
    {
        [Fact]
        public void ClosesByItselfOnceShown()
        {
            using (Form splash = new SplashScreen())
            {
                bool closed = false;
                splash.FormClosed += (sender, e) => closed = true;
                splash.Show();
                Stopwatch watch = Stopwatch.StartNew();
                while (!closed && watch.Elapsed < TimeSpan.FromSeconds(10))
                {
                    // DoEvents delivers the timer's tick; the sleep keeps the loop from spinning.
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(closed);
            }
        }
    }
}
