using System.Linq;
using System.Windows.Forms;
using XGD.Extract;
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
                    Assert.Equal("Type : XGD3    Media ID : DEADBEEF    Fichiers : 5    Dossiers : 3    Taille : 299.95 Ko",
                        UI.Get<Label>(form, "labelInfo").Text.Replace(',', '.'));
                    Assert.Equal(new[] { "./default.xex", "./media/a/deep.bin", "./media/z.bin", "./$SystemUpdate/su.bin", "./empty.txt" },
                        files.Items.Cast<ListViewItem>().Select(i => i.Text));
                    Assert.Equal("292.97 Ko", files.Items[0].SubItems[1].Text.Replace(',', '.'));
                    Assert.True(UI.Get<Button>(form, "buttonExtractLocal").Enabled);
                    return true;
                });
        }
    }
}
