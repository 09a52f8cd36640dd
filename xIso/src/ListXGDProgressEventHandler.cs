/*
 * Signature for listing progress notices that carry one file name each.
 */
namespace xIso
{
    public delegate void ListXGDProgressEventHandler(object sender, string FileName);
}
