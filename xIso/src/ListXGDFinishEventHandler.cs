/*
 * Signature for the notice that hands over a finished listing result.
 */
namespace xIso
{
    public delegate void ListXGDFinishEventHandler(object sender, xISOResult Results);
}
