/*
 * Signature for extraction progress notices carrying an ExtractXGDProgressArgs snapshot.
 */
namespace xIso
{
    public delegate void ExtractXGDProgressHandler(object sender, ExtractXGDProgressArgs e);
}
