using System.Threading;
using Xunit;

namespace XGDExtract.Tests
{
    /// <summary>
    /// BackgroundWorker events come on pool threads: each is awaited with a timeout.
    /// </summary>
    public static class Wait
    {
        public static void For(ManualResetEventSlim signal, string what)
        {
            Assert.True(signal.Wait(60000), "timed out waiting for " + what);
        }
    }
}
