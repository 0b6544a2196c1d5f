using System;
using System.IO;

namespace POSPacUploader.Utils
{
	public class ApplicationUtils
	{
		/// <summary>
		/// Get the application folder in the current windows user's application data directory. 
		/// This will be: c:\Users\CurrentUser\AppData\Roaming\POSPacCloud
		/// </summary>
		/// <returns>The application directory.</returns>
		public static string GetApplicationDirectory()
		{
			var applicationpath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			return Path.Combine(applicationpath, "POSPacCloud");
		}

		/// <summary>
		/// Get a string representing a timestamp in the format of: yyyyMMddHHmmss.
		/// </summary>
		/// <returns>The current timestamp string - in UTC time.</returns>
		public static string GetCurrentTimestampString()
		{
			return DateTime.UtcNow.ToString(ApplicationConstants.FILENAME_TIMESTAMP_FORMAT);
		}

		/// <summary>
		/// Remove all forward and backward slashes from the end of a directory path. 
		/// This function is for internal use only. It does no sanity checking on the given path.
		/// </summary>
		/// <returns>The directory path without ending slashes.</returns>
		/// <param name="path">The directory path passed in. The directory path is the full path of a folder.</param>
		public static string TrimDirectoryPath(string path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("Path for Trim Directory is null");
			}

			return path.TrimEnd('/', '\\');
		}

		public static string getTypeAsString(dynamic type)
		{
			return type.GetType().Name;
		}
	}
}
