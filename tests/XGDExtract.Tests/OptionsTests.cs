using System;
using System.IO;
using XGD.Extract.Core;
using Xunit;

namespace XGDExtract.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Reads Options in a domain of its own that runs with the program's .config, as the
        /// program does, out of reach of the other tests' settings.
        /// </summary>
        [Fact]
        public void Options_AreReadFromTheProgramsConfig()
        {
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XGDExtract.exe.config"),
            };
            AppDomain domain = AppDomain.CreateDomain("program", null, setup);
            try
            {
                domain.DoCallBack(ReadOptions);
                Assert.Equal("127.0.0.1:21:xbox:xbox", domain.GetData("options"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ReadOptions()
        {
            AppDomain.CurrentDomain.SetData("options", Options.FTPServer + ":" + Options.FTPPort + ":" + Options.FTPUser + ":" + Options.FTPPassword);
        }
    }
}
