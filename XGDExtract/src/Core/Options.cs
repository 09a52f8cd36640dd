using System;
using System.Configuration;

namespace XGD.Extract.Core
{
    /// <summary>
    /// Réglages du serveur FTP de la console, lus dans les appSettings du .config du programme.
    /// </summary>
    public static class Options
    {
        public static string FTPServer { get; set; } = ConfigurationManager.AppSettings["FTPServer"];
        public static int FTPPort { get; set; } = Convert.ToInt32(ConfigurationManager.AppSettings["FTPPort"]);
        public static string FTPUser { get; set; } = ConfigurationManager.AppSettings["FTPUser"];
        public static string FTPPassword { get; set; } = ConfigurationManager.AppSettings["FTPPassword"];
    }
}
