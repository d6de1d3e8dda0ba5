using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WelleRia.Tests
{
    /// <summary>
    /// Drives the main window as a user would; needs a display (xvfb-run).
    /// </summary>
    public class Form1Tests
    {
        [Fact]
        public void EncodeWritesANewFileBesideTheSourceAndSaysDone()
        {
            string source = MpegFile.Write(1150000, 1437500);
            using (Form1 form = new Form1())
            {
                form.Show();
                form.OpenSource(source);
                ((Button)form.Controls.Find("buttonEncode", true)[0]).PerformClick();

                Label status = (Label)form.Controls.Find("labelStatus", true)[0];
                DateTime until = DateTime.Now.AddSeconds(30);
                while (status.Text != "Done" && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                Assert.Equal("Done", status.Text);
                // The MPEG1 destination is the source's own name, so it gets a number.
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(Path.ChangeExtension(source, null) + "_1.mpg"));
            }
        }
    }
}
