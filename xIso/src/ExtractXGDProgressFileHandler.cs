/*
 * Signature for notices that carry the number of a file just extracted.
 */
namespace xIso
{
    public delegate void ExtractXGDProgressFileHandler(object sender, int FileNumber);
}
