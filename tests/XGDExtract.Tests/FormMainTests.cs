/*
 * Checks what FormMain and FormExtractLocal show for a good XGD3 image and for images cut short.
 * The checks cover the listing, the info line, the list cleared after a failed reading, and the
 * message a failed extraction shows. Messages are closed step by step, and their texts are
 * collected in said in the order they appeared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XGD.Extract;
using xIso;
using Xunit;

namespace XGDExtract.Tests
{
    public class FormMainTests
    {
        [Fact]
        public void OpenISO_ListsTheImageInTheWindow()
        {
            string image = IsoTests.WriteXGD3();
            UI.Run(() => new FormMain(),
                form =>
                {
                    ((FormMain)form).OpenISO(image);
                    return true;
                },
                form =>
                {
                    ListView files = UI.Get<ListView>(form, "listViewFiles");
                    if (files.Items.Count == 0)
                        return false;
                    // Sizes are in Ko, and commas become dots so the text matches in any culture.
                    // The expected order is not alphabetical, so the check also fixes the listing
                    // order.
                    Assert.Equal("Type : XGD3    Media ID : DEADBEEF    Fichiers : 5    Dossiers : 3    Taille : 299.95 Ko",
                        UI.Get<Label>(form, "labelInfo").Text.Replace(',', '.'));
                    Assert.Equal(new[] { "./default.xex", "./media/a/deep.bin", "./media/z.bin", "./$SystemUpdate/su.bin", "./empty.txt" },
                        files.Items.Cast<ListViewItem>().Select(i => i.Text));
                    Assert.Equal("292.97 Ko", files.Items[0].SubItems[1].Text.Replace(',', '.'));
                    Assert.True(UI.Get<Button>(form, "buttonExtractLocal").Enabled);
                    return true;
                });
        }
    
        /// <summary>
        /// Cuts the image short, as a copy that stopped early.
        /// </summary>
        private static void Truncate(string image, long length)
        {
            // FileMode.Open needs the image to exist already. SetLength drops every byte past
            // length.
            using (FileStream stream = new FileStream(image, FileMode.Open))
                stream.SetLength(length);
        }

        [Fact]
        public void OpenISOAndReadDrive_SayWhenTheListingFails()
        {
            // Two copies are made. The good one is listed first, so the failed readings that
            // follow have a list to clear.
            string good = IsoTests.WriteXGD3();
            string image = IsoTests.WriteXGD3();
            // The root folder's table, in the sector after the descriptor's, is cut short.
            Truncate(image, TestImage.XGD3 + 33 * 2048L + 8);
            var said = new List<string>();
            UI.Run(() => new FormMain(),
                form =>
                {
                    ((FormMain)form).OpenISO(good);
                    return true;
                },
                form =>
                {
                    if (UI.Get<ListView>(form, "listViewFiles").Items.Count == 0)
                        return false;
                    ((FormMain)form).OpenISO(image);
                    return true;
                },
                form => UI.CloseMessage(said),
                form =>
                {
                    UI.Get<TextBox>(form, "textBoxDevice").Text = image;
                    // The cut image's path goes in as the device, so reading the drive fails on
                    // the same data.
                    UI.Get<Button>(form, "buttonReadDrive").PerformClick();
                    return true;
                },
                form => UI.CloseMessage(said),
                form =>
                {
                    // The good image's list went with the failed one.
                    Assert.Empty(UI.Get<ListView>(form, "listViewFiles").Items);
                    Assert.False(UI.Get<Button>(form, "buttonExtractLocal").Enabled);
                    return true;
                });
            // One message for each failed reading: the image first, then the drive.
            Assert.Equal(new[] { "Image non reconnue.", "Disque non reconnu." }, said);
        }

        [Fact]
        public void FormExtractLocal_ShowsWhyTheExtractionFailed()
        {
            string image = IsoTests.WriteXGD3();
            // The list is taken before the cut, so it still gives default.xex's start sector for
            // the offset below.
            xISOResult list = IsoTests.List(new Iso(), image);
            // The image now ends 1000 bytes into default.xex.
            Truncate(image, TestImage.XGD3 + list.listFiles[0].SectorStart * 2048L + 1000);
            string output = IsoTests.NewOutputFolder();
            var said = new List<string>();
            UI.Run(() => new FormExtractLocal(new Iso(), list.listFiles, output),
                form => UI.CloseMessage(said));
            // The one message shown is the default text of EndOfStreamException, the error that
            // stopped the extraction.
            Assert.Equal(new[] { new EndOfStreamException().Message }, said);
            // The 1000 bytes that could be read before the end remain in the output file.
            Assert.Equal(1000, new FileInfo(Path.Combine(output, "default.xex")).Length);
        }
    }
}
