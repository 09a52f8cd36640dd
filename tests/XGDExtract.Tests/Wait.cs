using System;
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

        /// <summary>
        /// Starts a job whose worker then raises its events in order on its own thread, as the
        /// program's message loop raises them in order.
        /// </summary>
        public static void Start(Action start)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new InOrder());
            try
            {
                start();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private class InOrder : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                d(state);
            }
        }
    }
}
