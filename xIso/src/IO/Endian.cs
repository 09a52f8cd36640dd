/*
 * Byte order choice; Big is 0, so default(Endian) means big-endian.
 */
namespace xIso.IO
{
    public enum Endian : int
    {
        Big = 0,
        Little = 1
    }
}
