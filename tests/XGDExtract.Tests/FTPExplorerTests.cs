/*
 * Drives FTPExplorer windows against the shared FTP server: listing, opening folders, going up,
 * changing the view, picking a folder, creating a folder, failing to connect and downloading. Each
 * test passes a series of steps. A step returns false while the window is not ready, mostly while
 * Listed is false, and returns true once it has acted. Private controls and fields are reached by
 * name. Clicks that open a modal window are posted with BeginInvoke, so the step can return while
 * that window is up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XGD.Extract.FTP;
using Xunit;

namespace XGDExtract.Tests
{
    [Collection("FTP")]
    public class FTPExplorerTests
    {
        private readonly FtpServer mFtp;

        public FTPExplorerTests(FtpServer ftp)
        {
            mFtp = ftp;
        }

        /// <summary>
        /// A listing counts as done only when currentDir is set, no FTPWaiting window is open and
        /// backgroundWorkerChnageDir is no longer busy.
        /// </summary>
        private static bool Listed(Form explorer)
        {
            return UI.Get<string>(explorer, "currentDir") != null && !Application.OpenForms.OfType<FTPWaiting>().Any()
                && !UI.Get<System.ComponentModel.BackgroundWorker>(explorer, "backgroundWorkerChnageDir").IsBusy;
        }

        private static ListViewItem Item(Form explorer, string name)
        {
            // Single throws when the name is absent or shown twice, so a step fails on either.
            return UI.Get<ListView>(explorer, "listViewFTP").Items.Cast<ListViewItem>().Single(i => i.Text == name);
        }

        private static void DoubleClick(Form explorer, string name)
        {
            // The click point is the middle of the item's bounds, so the handler gets a left
            // double click on that item. The sender is passed as null.
            System.Drawing.Rectangle bounds = Item(explorer, name).Bounds;
            explorer.GetType().GetMethod("listViewFTP_MouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(explorer, new object[] { null, new MouseEventArgs(MouseButtons.Left, 2, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0) });
        }

        [Fact]
        public void Explorer_ListsOpensGoesUpAndChangesView()
        {
            string remote = mFtp.NewFolder(out string local);
            // The new folder sits one level under the root, and the root listing shows it without
            // slashes, hence the trim.
            string folder = remote.Trim('/');
            File.WriteAllBytes(Path.Combine(local, "notes.txt"), new byte[3072]);
            Directory.CreateDirectory(Path.Combine(local, "sub"));
            File.WriteAllBytes(Path.Combine(local, "sub", "default.xex"), new byte[10]);

            UI.Run(() => new FTPExplorer(),
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    // Image index 0 marks a folder here. Below, 9 marks the .txt file and 2 the
                    // .xex file.
                    Assert.Equal(0, Item(explorer, folder).ImageIndex);
                    DoubleClick(explorer, folder);
                    return true;
                },
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    Assert.Equal(remote, UI.Get<string>(explorer, "currentDir"));
                    var items = UI.Get<ListView>(explorer, "listViewFTP").Items.Cast<ListViewItem>();
                    // notes.txt holds 3072 bytes, shown as 3072 / 1024 = 3.00 Ko. Commas become
                    // dots so the check holds in cultures with a decimal comma. sub comes before
                    // notes.txt although it sorts later, so folders are listed first.
                    Assert.Equal(new[] { "sub 0 2.00 Ko", "notes.txt 9 3.00 Ko" },
                        items.Select(i => i.Text + " " + i.ImageIndex + " " + i.SubItems[1].Text.Replace(',', '.')));
                    DoubleClick(explorer, "sub");
                    return true;
                },
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    Assert.Equal(2, Item(explorer, "default.xex").ImageIndex);
                    UI.Get<Button>(explorer, "buttonUp").PerformClick();
                    return true;
                },
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    Assert.Equal(remote, UI.Get<string>(explorer, "currentDir"));
                    // Only the end of the path box is checked, as it may hold more than the
                    // folder.
                    Assert.EndsWith(remote, UI.Get<TextBox>(explorer, "textBoxPath").Text);
                    UI.Get<ToolStripMenuItem>(explorer, "detailsToolStripMenuItem").PerformClick();
                    Assert.Equal(View.Details, UI.Get<ListView>(explorer, "listViewFTP").View);
                    UI.Get<ToolStripMenuItem>(explorer, "listToolStripMenuItem").PerformClick();
                    Assert.Equal(View.List, UI.Get<ListView>(explorer, "listViewFTP").View);
                    return true;
                });
        }

        [Fact]
        public void SelectDir_ShowsOKAndUpAndOKKeepsTheFolder()
        {
            FTPExplorer picker = null;
            // true opens the explorer as a folder picker. picker is kept so lastcurrentDir can be
            // read after the window has closed.
            UI.Run(() => picker = new FTPExplorer(true),
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    Rectangle client = UI.Get<Control>(explorer, "Background").ClientRectangle;
                    // Both buttons must lie wholly inside Background's client area, or they are
                    // drawn cut off.
                    Assert.True(client.Contains(UI.Get<Button>(explorer, "buttonOK").Bounds), "OK is cut off");
                    Assert.True(client.Contains(UI.Get<Button>(explorer, "buttonUp").Bounds), "Up is cut off");
                    UI.Get<Button>(explorer, "buttonOK").PerformClick();
                    return true;
                });
            // OK was clicked while the picker stood at the root, so the picked folder is "/".
            Assert.Equal("/", picker.lastcurrentDir);
        }

        [Fact]
        public void CreateDirectory_RefusesAnEmptyNameThenCreatesTheFolder()
        {
            // A random name keeps each run from meeting a folder left by an earlier one.
            string name = "new" + Guid.NewGuid().ToString("N");
            UI.Run(() => new FTPExplorer(),
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    // The click opens the modal DirectoryName dialog. It is posted because
                    // clicking here would block this step until the dialog closed.
                    explorer.BeginInvoke((MethodInvoker)UI.Get<ToolStripMenuItem>(explorer, "createDirectoryToolStripMenuItem").PerformClick);
                    return true;
                },
                explorer =>
                {
                    DirectoryName dialog = Application.OpenForms.OfType<DirectoryName>().SingleOrDefault();
                    if (dialog == null)
                        return false;
                    // OK with an empty name opens the message titled "error", which is also modal,
                    // so this click is posted too.
                    dialog.BeginInvoke((MethodInvoker)UI.Get<Button>(dialog, "buttonOK").PerformClick);
                    return true;
                },
                explorer =>
                {
                    Form message = Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.Text == "error");
                    if (message == null)
                        return false;
                    message.Close();
                    return true;
                },
                explorer =>
                {
                    DirectoryName dialog = Application.OpenForms.OfType<DirectoryName>().Single();
                    // After the refused name, the dialog is still open and DirName is still null.
                    Assert.Null(dialog.DirName);
                    UI.Get<TextBox>(dialog, "textBoxName").Text = name;
                    UI.Get<Button>(dialog, "buttonOK").PerformClick();
                    return true;
                },
                explorer =>
                {
                    // Waits until the dialog has closed and the new listing is done before looking
                    // for the folder.
                    if (Application.OpenForms.OfType<DirectoryName>().Any() || !Listed(explorer))
                        return false;
                    Assert.Equal(0, Item(explorer, name).ImageIndex);
                    return true;
                });
            // The folder must exist on the server's disk, not only in the list.
            Assert.True(Directory.Exists(Path.Combine(mFtp.Root, name)));
        }
    
        [Fact]
        public void Explorer_SaysWhenTheServerCannotBeReachedAndListsNothing()
        {
            FTPExplorer explorer = null;
            Exception thrown = null;
            var said = new List<string>();
            // The explorer is built inside a posted call on a host form, so the test can assert
            // that neither its constructor nor Show throws when the server cannot be reached.
            mFtp.Unreachable(() => UI.Run(() => new Form(),
                host =>
                {
                    // Mono's BeginInvoke keeps what its call throws, so it is caught here.
                    host.BeginInvoke((MethodInvoker)(() =>
                    {
                        try
                        {
                            explorer = new FTPExplorer();
                            explorer.Show();
                        }
                        catch (Exception ex)
                        {
                            thrown = ex;
                        }
                    }));
                    return true;
                },
                // Once from the constructor, once when the window is shown.
                host => UI.CloseMessage(said),
                host => UI.CloseMessage(said),
                host =>
                {
                    // Going up while the server is still unreachable must leave the list empty.
                    UI.Get<Button>(explorer, "buttonUp").PerformClick();
                    Assert.Empty(UI.Get<ListView>(explorer, "listViewFTP").Items);
                    explorer.Close();
                    return true;
                }));
            Assert.Null(thrown);
            Assert.Equal(2, said.Count);
        }

        [Fact]
        public void Download_BringsTwoFoldersHomeAndTheExplorerGoesOn()
        {
            string remote = mFtp.NewFolder(out string server);
            // Trimmed as in the first test, to match the name the root listing shows.
            string folder = remote.Trim('/');
            Directory.CreateDirectory(Path.Combine(server, "one"));
            Directory.CreateDirectory(Path.Combine(server, "two"));
            File.WriteAllBytes(Path.Combine(server, "one", "a.bin"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(server, "two", "b.bin"), new byte[] { 2, 2 });
            string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(local);

            UI.Run(() => new FTPExplorer(),
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    DoubleClick(explorer, folder);
                    return true;
                },
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    // Both folders selected, as the item menu hands them on.
                    UI.Get<ContextMenuStrip>(explorer, "contextMenuStripItem").Tag = new[] { (ftpFiles)Item(explorer, "one").Tag, (ftpFiles)Item(explorer, "two").Tag };
                    // Posted because the download asks for a local folder in a modal dialog.
                    explorer.BeginInvoke((MethodInvoker)UI.Get<ToolStripMenuItem>(explorer, "downloadToolStripMenuItem").PerformClick);
                    return true;
                },
                explorer =>
                {
                    // The folder dialog's window, answered as its OK button would be.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                    if (dialog == null)
                        return false;
                    // owner is the FolderBrowserDialog behind this window.
                    CommonDialog browser = UI.Get<CommonDialog>(dialog, "owner");
                    // local is written into the dialog's private selectedPath field so that it
                    // reads back as the chosen folder. Setting DialogResult then closes the modal
                    // window with OK.
                    typeof(FolderBrowserDialog).GetField("selectedPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(browser, local);
                    dialog.DialogResult = DialogResult.OK;
                    return true;
                },
                explorer =>
                {
                    // The last file written and no FTPDownload window left mean the download is
                    // over.
                    if (!File.Exists(Path.Combine(local, "two", "b.bin")) || Application.OpenForms.OfType<FTPDownload>().Any())
                        return false;
                    // The download disconnected the explorer's client; the next listing connects again.
                    UI.Get<Button>(explorer, "buttonUp").PerformClick();
                    return true;
                },
                explorer =>
                {
                    if (!Listed(explorer))
                        return false;
                    // The test folder is one level below the root, so going up lands on "/".
                    Assert.Equal("/", UI.Get<string>(explorer, "currentDir"));
                    return true;
                });
            // Each folder is rebuilt under local with its file, and the bytes match.
            Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(local, "one", "a.bin")));
            Assert.Equal(new byte[] { 2, 2 }, File.ReadAllBytes(Path.Combine(local, "two", "b.bin")));
        }
    }
}
