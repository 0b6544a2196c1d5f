/*
 * Shares one named log4net logger across the program and can stop console output by closing the
 * appender named ConsoleAppender.
 */
using log4net;
using log4net.Config;
using System;

namespace POSPacUploader
{
    public class Log
    {
        private static ILog logger = LogManager.GetLogger("POSPacUploader");

        public static ILog Instance
        {
            get
            {
                return logger;
            }
        }

        public static void CloseConsoleLogAppender()
        {
            foreach (var appender in logger.Logger.Repository.GetAppenders())
            {
                // The name match is exact and case-sensitive; all other appenders stay open.
                if (appender.Name.Equals(ApplicationConstants.CONSOLE_LOG_APPENDER))
                {
                    appender.Close();
                }
            }
        }
    }
}
