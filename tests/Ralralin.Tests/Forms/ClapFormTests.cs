/*
 * Drives the clap form, which shifts a document's videos against each other in time, through a
 * real document window. The shared helper writes two three-frame AVI files to a temporary folder
 * and gives them to a new document. It shows the document's window while a timer answers its modal
 * question with Yes, opens the clap form from the menu, and moves the second video's slider one
 * step. Each test then presses OK or Cancel and checks the offsets held by the document and by the
 * video mixer. The frame buffers and the folder are released in the finally block, whatever the
 * test does.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.ViewForms;
using Ralralin.Tests.Video;
using Xunit;

namespace Ralralin.Tests.Forms
{
    public class ClapFormTests
    {
        /// <summary>
        /// Opens a document with two short videos in its window, answering yes to showing its
        /// videos, opens the clap form on its video mixer and moves the slider of the second video
        /// half a second.
        /// </summary>
        private static void Clap(Action<ClapForm, IVideoForm, CDocument> check)
        {
            // A new folder on each run, so repeated or parallel runs never share video files; the
            // finally block deletes it with its contents.
            string dir = Path.Combine(Path.GetTempPath(), "clap-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Receives the unmanaged pointers the writer allocates, which the finally block frees
            // with Marshal.FreeHGlobal.
            var frames = new List<IntPtr>();
            try
            {
                // One zero offset per video, so the Cancel test can check that they are still { 0,
                // 0 }.
                var document = new CDocument("walk") { SyncOffsets = new double[2] };
                document.SetVideoCaptureFileNames(new StringCollection
                {
                    AviFileWriterTests.WriteFrames(Path.Combine(dir, "0.avi"), 320, 240, 3, frames),
                    AviFileWriterTests.WriteFrames(Path.Combine(dir, "1.avi"), 320, 240, 3, frames),
                });
                using var documentForm = new DocumentForm(document);
                // Showing the window asks a modal question. Every 100 ms this timer looks for the
                // newest modal form other than the document window and clicks its Yes button,
                // ignoring a mnemonic's ampersand. It is stopped right after the window opens, so
                // it clicks nothing later.
                var yes = new Timer { Interval = 100 };
                yes.Tick += (s, e) => Application.OpenForms.Cast<Form>().LastOrDefault(f => f != documentForm && f.Modal)?
                    .Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
                yes.Start();
                documentForm.Show();
                // Lets pending messages run, so the timer can fire and the window can finish
                // opening before its mixer is checked.
                Application.DoEvents();
                yes.Stop();
                IVideoForm mixer = documentForm.VideoMixer;
                Assert.IsType<VideoMixerForm>(mixer);
                Assert.True(mixer.HostForm.Visible);
                Assert.Equal(2, mixer.NbVideo);

                // Looks up the item by name among the drop-down items of every top menu, so the
                // test does not depend on the menu's captions or layout.
                documentForm.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                    .Single(i => i.Name == "clapMenuItem").PerformClick();
                ClapForm clapForm = documentForm.Clapper;
                // The slider of the second video, NuVideo 1; the OK test expects this single step
                // to become a 0.5 s shift.
                var trackBar = clapForm.Controls.OfType<ClapTrackBar>().Single(t => t.NuVideo == 1);
                trackBar.Value = 1;
                // OnMouseUp is protected, so it is raised through reflection to end the simulated
                // drag with the left button.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(trackBar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                check(clapForm, mixer, document);
                documentForm.Close();
            }
            finally
            {
                // Runs even when an assert fails; on success it runs after the window has closed.
                frames.ForEach(System.Runtime.InteropServices.Marshal.FreeHGlobal);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void OkShiftsTheMovedVideoOfTheDocument()
        {
            Clap((clapForm, mixer, document) =>
            {
                object told = null;
                // Keeps what the document passes with its NewVideoSyncOffset notice, so the test
                // can check below that it is the document's own offsets array.
                document.AddDocChangeDlg((reason, info) => { if (reason == kDocChgReasons.NewVideoSyncOffset) told = info; });
                clapForm.Controls.OfType<Button>().Single(b => b.Name == "OKButton").PerformClick();
                // The first video stays at 0 and the moved one is shifted by half a second, in
                // both the document and the mixer.
                Assert.Equal(new[] { 0.0, 0.5 }, document.SyncOffsets);
                Assert.Equal(new[] { 0.0, 0.5 }, mixer.ClapOffsets);
                Assert.Same(document.SyncOffsets, told);
                Assert.False(clapForm.Visible);
            });
        }

        [Fact]
        public void CancelLeavesTheVideosUnshifted()
        {
            Clap((clapForm, mixer, document) =>
            {
                clapForm.Controls.OfType<Button>().Single(b => b.Name == "CancelButton").PerformClick();
                // Cancel leaves the mixer with no clap offsets at all and leaves the document's
                // offsets at their starting zeros.
                Assert.Empty(mixer.ClapOffsets);
                Assert.Equal(new[] { 0.0, 0.0 }, document.SyncOffsets);
            });
        }
    }
}
