/*
 * Signature for notices that pass a write speed already formatted as text.
 */
namespace xIso
{
    public delegate void ExtractXGDProgressSpeedWrite(object sender, string FileSpeed);
    
}
