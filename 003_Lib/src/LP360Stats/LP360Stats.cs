/*
 * Summarizes LAS point-cloud files from the command line. It either writes a comma-separated text
 * report computed here or hands the files to the LPFiltersLib stats extractor for shapefile
 * output. Main parses the arguments into a CmdData through ParseArguments, rejects runs without an
 * output name, and then calls SaveAsShp or SaveAsText depending on m_asSHP. Both output paths
 * start from GetLASFiles, which turns the /p or /f path into a Collection of file paths. The text
 * path accumulates counts, Z range and extent area in Stats objects, one per file or one shared by
 * the whole group, and WriteStats turns each into a row under WriteHeader's column line.
 */
using Microsoft.VisualBasic;
using System;
using System.IO;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;

namespace LP360Stats
{
    /// <summary>
    /// Holds all the entry logic as static members; the nested classes carry the parsed options
    /// (CmdData), the text-mode accumulators (Stats) and the progress callback used by the
    /// shapefile path (ProgressBar).
    /// </summary>
    [StandardModule]
    sealed class Module1
    {
        /// <summary>
        /// STAThread runs the main thread as a single-threaded COM apartment, and every
        /// LASSYMBOLSLib and LPFiltersLib object below is created and used from this thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            ProjectData.ClearProjectError();
            try
            {
                // Get the command-line arguments.
                var arrArgs = Environment.GetCommandLineArgs();
                // Element 0 of GetCommandLineArgs is the program itself, so a bound difference
                // under 1 means the user gave no arguments at all; such a run prints usage instead
                // of running with the defaults.
                if (arrArgs[0] is null | (Information.UBound(arrArgs, 1) - Information.LBound(arrArgs, 1) < 1))
                {
                    Console.WriteLine("Invalid command arguments");
                    PrintUsage();
                    return;
                }

                // Need to break up the command-line arguments
                var data = ParseArguments(ref arrArgs);
                // ParseArguments returns null only when the last token is a switch with nothing
                // after it.
                if (data is null)
                {
                    PrintUsage();
                    return;
                }
                else if (Strings.Len(data.m_outFile) < 4)
                {
                    // CmdData starts m_outFile as an empty string, so this branch catches a
                    // missing /o; any name shorter than four characters, e.g. 'a.t', is also sent
                    // here.
                    Console.WriteLine("No output file provided. Use '/o filename' as an argument.");
                    PrintUsage();
                    return;
                }

                // Process the files
                if (data.m_asSHP) SaveAsShp(data);
                else SaveAsText(data);
            }
            catch (Exception e)
            {
                // Records the exception in the VB Err object and prints its full ToString text,
                // stack trace included, so the process ends normally with the error on the
                // console; SaveAsText and SaveAsShp repeat this pattern.
                ProjectData.SetProjectError(e);
                Console.WriteLine(Information.Err().GetException().ToString());
                ProjectData.ClearProjectError();
            }
        }

        private static void PrintUsage()
        {
            // IntPtr is 8 bytes in a 64-bit process and 4 in a 32-bit one, so the banner label
            // reflects the mode the process is actually running in; the defaults listed in the
            // help match CmdData's constructor.
            string appBit = "32 bit";

            // Are we in 64 bit?
            if (Marshal.SizeOf(typeof(IntPtr)) == 8)
            {
                appBit = "64 bit";
            }

            Console.WriteLine("");
            Console.WriteLine("Usage Instructions for LP360Stats - " + appBit + " (GarnoNo Group, Inc. 2019)");
            Console.WriteLine("");
            Console.WriteLine("'<>' Denotes optional argument");
            Console.WriteLine("");
            Console.WriteLine("</p or /f Path or LAS File> </s a or i> </c classlist> </r Returns> </g groupattribute> </ft shp or ascii> /o outfile");
            Console.WriteLine("");
            Console.WriteLine("Flag Descriptions:");
            Console.WriteLine("");
            Console.WriteLine("/p or /f Use '/p' to run on all LAS files within the specified folder, or '/f' to run on the specified LAS file. Default is the current folder. Wildcards are not supported at this time for the '/f' switch");
            Console.WriteLine("");
            Console.WriteLine("/s Use '/s' to define how the summary will be collected by individual LAS file (i) or as a group (a). Default is 'i', as individual files.");
            Console.WriteLine("");
            Console.WriteLine("/c Use 'c' to define a comma delimited list of classification numbers that define the points used in the summary. Default is all points or classes, which can be specified with a '*'.");
            Console.WriteLine("");
            Console.WriteLine("/r Use 'r' to specify the return combinations that define the points that are exported. Default is all points or returns, which can be specified with 'All'. Possible Values for Return includes: All,Unknown,Null,Single,First,Second,Third,Fourth,Fifth,Sixth,Seventh,Last,LastofMany,FirstofMany,Middle,SecondtoLast,ThirdtoLast");
            Console.WriteLine("");
            Console.WriteLine("/g Use 'g' to define how the summary will be grouped. Use 'c' to group by classification, 'ps' by point source or flight line, 'rn' for return number, 'nr' for number of returns, or 'ud' for the user data field. Default is turned off.");
            Console.WriteLine("");
            Console.WriteLine("/ft Use '/ft' to specify the file format to write results to (i.e., shp or ascii). The default is 'shp'.");
            Console.WriteLine("");
            Console.WriteLine("/o Use '/o' to specify the file to write results to.");
            Console.WriteLine("");
            Console.WriteLine("Examples (note the required changes for paths):");
            Console.WriteLine("");
            Console.WriteLine(@"To summarize all classes and returns in the las files in a folder, each file individually (the default), grouped by classification: LP360Stats.exe /p c:\temp /g c /o c:\temp\stats.shp");
            Console.WriteLine("");
            Console.WriteLine(@"To summarize all las files in a folder, as one group: LP360Stats.exe /p c:\temp /s a /o c:\temp\stats.shp");
            Console.WriteLine("");
            Console.WriteLine(@"To summarize 2,8 classes in the las files in a folder, each individually: LP360Stats.exe /p c:\temp /s i /c 2,8 /o c:\temp\stats.shp");
            Console.WriteLine("");
            Console.WriteLine(@"To summarize the first returns in a specific las file: LP360Stats.exe /f c:\temp\1001.las /r first /o c:/temp/stats.shp");
            Console.WriteLine("");
            Console.WriteLine(@"To summarize all las files in a folder, as a group, saved as an ASCII file: LP360Stats.exe /p c:\temp /s a /ft ASCII /o c:\temp\stats.txt");
            Console.WriteLine("");
            Console.WriteLine(@"To summarize all las files in a folder, each individually, saved as an ASCII file: LP360Stats.exe /p c:\temp /s i /ft ASCII /o c:\temp\stats.txt");
            Console.WriteLine("");
            Console.WriteLine(@"To summarize a specific las file, and save it as text: LP360Stats.exe /f c:\temp\1001.las /ft ASCII /o c:/temp/stats.txt");
        }

        /// <summary>
        /// Walks every token once, including element 0 (the program path), and for each recognised
        /// switch reads the following token as its value; value tokens match no switch and fall
        /// through. Switch names and most values use binary, case-sensitive comparison, so '/P' is
        /// ignored, while /r values are upper-cased first. A later switch overwrites an earlier
        /// one, e.g. '/p c:\a /f c:\b.las' ends in single-file mode on c:\b.las. The filter object
        /// on the returned CmdData is changed in place.
        /// </summary>
        private static CmdData ParseArguments(ref string[] arrArgs)
        {
            var data = new CmdData();

            // Cycle through all the variables and set as needed
            for (int i = Information.LBound(arrArgs, 1), loopTo = Information.UBound(arrArgs, 1); i <= loopTo; i++)
            {
                // Remove any extra spaces
                arrArgs[i] = arrArgs[i].Trim();

                // A switch needs a value after it
                if (i == loopTo && Array.IndexOf(new[] { "/p", "/f", "/s", "/c", "/r", "/g", "/ft", "/o" }, arrArgs[i]) >= 0)
                {
                    // Returning here keeps every later arrArgs[i + 1] read in range, because only
                    // a switch at the final index could look past the end of the array.
                    return null;
                }

                // Is this a switch?
                if (Operators.CompareString(arrArgs[i], "/p", false) == 0)
                {
                    // /p and /f share m_Path; only the mode flag differs, and GetLASFiles uses
                    // that flag to decide whether to search a folder or take the path as one file.
                    data.m_isFolder = true;
                    data.m_Path = arrArgs[i + 1];
                }
                else if (Operators.CompareString(arrArgs[i], "/f", false) == 0)
                {
                    data.m_isFolder = false;
                    data.m_Path = arrArgs[i + 1];
                }
                else if (Operators.CompareString(arrArgs[i], "/s", false) == 0)
                {
                    // Only the exact value 'a' selects group mode; 'i', 'A' or any other value
                    // gives per-file summaries.
                    if (Operators.CompareString(arrArgs[i + 1], "a", false) == 0)
                    {
                        data.m_asGroup = true;
                    }
                    else
                    {
                        data.m_asGroup = false;
                    }
                }
                else if (Operators.CompareString(arrArgs[i], "/c", false) == 0)
                {
                    // Are we looking for a specific class?
                    string[] delimClasses = arrArgs[i + 1].Split(',');
                    // Equal bounds mean Split found no comma, so there is one value: '*' leaves
                    // the filter's class selection as it is, while e.g. '2' clears every class and
                    // then re-enables class 2 alone.
                    if (Information.UBound(delimClasses, 1) == Information.LBound(delimClasses, 1))
                    {
                        if (Operators.CompareString(delimClasses[Information.LBound(delimClasses, 1)], "*", false) != 0)
                        {
                            data.m_pFilter.IncludeAllClassifications(false);
                            // Conversions.ToInteger throws on non-numeric text such as 'ground';
                            // the exception travels up to Main's catch, which prints it and ends
                            // the run.
                            data.m_pFilter.IncludeClassification((LASSYMBOLSLib.ASPRSClassification)Conversions.ToInteger(delimClasses[Information.LBound(delimClasses, 1)]), true);
                        }
                    }
                    else
                    {
                        // With several values, e.g. '2,8', all classes are cleared first and then
                        // 2 and 8 are each enabled; a '*' inside a list has no special meaning
                        // here and fails conversion.
                        data.m_pFilter.IncludeAllClassifications(false);

                        for (int cls = Information.LBound(delimClasses, 1), loopTo1 = Information.UBound(delimClasses, 1); cls <= loopTo1; cls++)
                            data.m_pFilter.IncludeClassification((LASSYMBOLSLib.ASPRSClassification)Conversions.ToInteger(delimClasses[cls]), true);
                    }
                }
                else if (Operators.CompareString(arrArgs[i], "/r", false) == 0)
                {
                    // Upper-casing makes the keyword case-insensitive, so 'first' and 'First' both
                    // reach rmFirstReturn; a keyword not listed below leaves the filter's return
                    // setting unchanged and prints nothing.
                    string retStr = Strings.UCase(arrArgs[i + 1]);
                    if (Operators.CompareString(retStr, "ALL", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmAllReturns);
                    }
                    else if (Operators.CompareString(retStr, "UNKNOWN", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmUnknownReturns);
                    }
                    else if (Operators.CompareString(retStr, "NULL", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmNoReturns);
                    }
                    else if (Operators.CompareString(retStr, "SINGLE", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmSingleReturn);
                    }
                    else if (Operators.CompareString(retStr, "FIRST", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmFirstReturn);
                    }
                    else if (Operators.CompareString(retStr, "SECOND", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmSecondReturns);
                    }
                    else if (Operators.CompareString(retStr, "THIRD", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmThirdReturns);
                    }
                    else if (Operators.CompareString(retStr, "FOURTH", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmFourthReturns);
                    }
                    else if (Operators.CompareString(retStr, "FIFTH", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmFifthReturns);
                    }
                    else if (Operators.CompareString(retStr, "SIXTH", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmSixthReturns);
                    }
                    else if (Operators.CompareString(retStr, "SEVENTH", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmSeventhReturns);
                    }
                    else if (Operators.CompareString(retStr, "LAST", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmLastReturns);
                    }
                    else if (Operators.CompareString(retStr, "LASTOFMANY", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmLastofManyReturns);
                    }
                    else if (Operators.CompareString(retStr, "FIRSTOFMANY", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmFirstofManyReturns);
                    }
                    else if (Operators.CompareString(retStr, "MIDDLE", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmMiddleReturns);
                    }
                    else if (Operators.CompareString(retStr, "SECONDTOLAST", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmSecondtoLastReturns);
                    }
                    else if (Operators.CompareString(retStr, "THIRDTOLAST", false) == 0)
                    {
                        data.m_pFilter.SetReturnMnemonic(LASSYMBOLSLib.LASReturnMnemonic.rmThirdtoLastReturns);
                    }
                }
                else if (Operators.CompareString(arrArgs[i], "/g", false) == 0)
                {
                    // Grouping is switched on before the value is checked and switched back off by
                    // the final else, so an unrecognised value such as 'x' turns grouping off
                    // instead of keeping an earlier /g.
                    data.m_grpByAtt = true;
                    if (Operators.CompareString(arrArgs[i + 1], "c", false) == 0)
                    {
                        data.m_grpAtt = LASSYMBOLSLib.LASPointAttributes.lpaClassification;
                    }
                    else if (Operators.CompareString(arrArgs[i + 1], "ps", false) == 0)
                    {
                        data.m_grpAtt = LASSYMBOLSLib.LASPointAttributes.lpaPointSource;
                    }
                    else if (Operators.CompareString(arrArgs[i + 1], "rn", false) == 0)
                    {
                        data.m_grpAtt = LASSYMBOLSLib.LASPointAttributes.lpaReturn;
                    }
                    else if (Operators.CompareString(arrArgs[i + 1], "nr", false) == 0)
                    {
                        data.m_grpAtt = LASSYMBOLSLib.LASPointAttributes.lpaNumReturns;
                    }
                    else if (Operators.CompareString(arrArgs[i + 1], "ud", false) == 0)
                    {
                        data.m_grpAtt = LASSYMBOLSLib.LASPointAttributes.lpaUserData;
                    }
                    else
                    {
                        data.m_grpByAtt = false;
                    }
                }
                else if (Operators.CompareString(arrArgs[i], "/ft", false) == 0)
                {
                    // Only 'shp', 'ASCII' and 'ascii' are recognised; another spelling such as
                    // 'Ascii' keeps the current setting, which is shapefile output unless an
                    // earlier /ft changed it.
                    if (Operators.CompareString(arrArgs[i + 1], "shp", false) == 0)
                    {
                        data.m_asSHP = true;
                    }
                    else if (Operators.CompareString(arrArgs[i + 1], "ASCII", false) == 0)
                    {
                        data.m_asSHP = false;
                    }
                    else if (Operators.CompareString(arrArgs[i + 1], "ascii", false) == 0)
                    {
                        data.m_asSHP = false;
                    }
                }
                else if (Operators.CompareString(arrArgs[i], "/o", false) == 0)
                {
                    // The name is stored as given; Main checks only its length, and the writer
                    // chosen by /ft decides how the file is created.
                    data.m_outFile = arrArgs[i + 1];
                }
            } // for

            // Return the data
            return data;
        }

        /// <summary>
        /// Builds the list of paths that both output modes loop over. In single-file mode the path
        /// is added as given, without checking that it exists, and a bad path only shows up when
        /// the file is opened later. In folder mode, a path that is not an existing directory is
        /// split into a folder and a file-name pattern, so 'c:\temp\10*.las' searches c:\temp for
        /// '10*.las'.
        /// </summary>
        private static Collection GetLASFiles(bool isFolder, string filepath)
        {
            if (isFolder == false)
            {
                // Just add the one file to the collection
                var lasCol = new Collection();
                lasCol.Add(filepath);
                return lasCol;
            }
            else
            {
                // Search for all of the LAS files
                var lasCol = new Collection();
                var folderPath = Directory.Exists(filepath) ? filepath : Path.GetDirectoryName(filepath);
                var searchPattern = Directory.Exists(filepath) ? "" : Path.GetFileName(filepath);
                if (Operators.CompareString(searchPattern, "", false) == 0)
                {
                    // An existing directory gives an empty pattern, which becomes '*' so that
                    // every file in the folder reaches the extension test.
                    searchPattern = "*";
                }

                var diParent = new DirectoryInfo(folderPath);

                // Put all of the LAS files in the collection
                foreach (FileInfo fi in diParent.GetFiles(searchPattern))
                {
                    // The extension test uses text comparison, so '.LAS' files are kept as well;
                    // only the top folder is searched, because GetFiles is called without a
                    // recursion option.
                    if (Operators.CompareString(fi.Extension, ".las", true) == 0)
                    {
                        lasCol.Add(fi.FullName);
                    }
                }

                // Check for las files
                if (lasCol.Count < 1)
                {
                    // Folder mode with no matching files throws instead of producing an empty
                    // report; the caller's catch prints the message.
                    throw new FileNotFoundException("Cannot find las files in the specified folder");
                }

                return lasCol;
            }
        }

        /// <summary>
        /// Writes the single column line that the rows from WriteStats line up under; data is not
        /// used.
        /// </summary>
        private static void WriteHeader(CmdData data, StreamWriter txtWriter)
        {
            // Create the header txt file
            txtWriter.WriteLine("FileName,PointCount,MinZ,MaxZ,Area,Density");
        }

        /// <summary>
        /// Writes one comma-separated row. In group mode the row is labelled with the /p or /f
        /// path, because the Stats spans many files; in per-file mode it uses the only stored file
        /// name, at index 1 because a VB Collection is 1-based. Area and density use '#.000', which
        /// shows three decimals and drops a leading zero, e.g. 0.5 becomes '.500'; the per-file
        /// density format also adds a leading space.
        /// </summary>
        private static void WriteStats(CmdData data, Stats stats, StreamWriter txtWriter)
        {
            if (data.m_asGroup)
            {
                txtWriter.WriteLine(data.m_Path + "," + stats.m_count + "," + stats.m_minz + "," + stats.m_maxz + "," + Strings.Format(stats.m_area, "#.000") + "," + Strings.Format(stats.GetDensity(), "#.000"));
            }
            else
            {
                txtWriter.WriteLine(stats.m_filenames[1] + "," + stats.m_count + "," + stats.m_minz + "," + stats.m_maxz + "," + Strings.Format(stats.m_area, "#.000") + "," + Strings.Format(stats.GetDensity(), " #.000"));
            }
        }

        /// <summary>
        /// Builds the text report by reading every point itself. In group mode one Stats is created
        /// before the loop and written once after all the files; otherwise a fresh Stats is made
        /// for each file and written as soon as that file is done. The file and enumerator are COM
        /// objects and are released explicitly at the end of each iteration.
        /// </summary>
        private static void SaveAsText(CmdData data)
        {
            ProjectData.ClearProjectError();
            try
            {
                var lasCol = GetLASFiles(data.m_isFolder, data.m_Path);

                // Are we saving these files as one group, or individually
                Stats stats = null;
                if (data.m_asGroup)
                {
                    stats = new Stats();
                }

                // Create the text file
                using var txtWriter = File.CreateText(data.m_outFile);
                WriteHeader(data, txtWriter);

                // Now process the batch of files to get the total point count
                foreach (string filepath in lasCol)
                {
                    // Do we need to start a new stat parser?
                    if (!data.m_asGroup)
                    {
                        // Per-file mode replaces the accumulator, so count, Z range and area
                        // restart from zero for each file.
                        stats = new Stats();
                    }
                    Console.WriteLine("Opening '" + filepath + "'");

                    // Open the LAS file as an ILASFile interface
                    LASSYMBOLSLib.ILASFile pLAS = new LASSYMBOLSLib.LASFile();

                    // Caller can cancel this open
                    if (pLAS.Open(filepath, true, false) == false)
                    {
                        // A file that fails to open ends the whole method after its object is
                        // released; rows already written stay in the output, and in group mode no
                        // totals row is written.
                        Console.WriteLine("Unable to open '" + filepath + "'");
                        if (Marshal.IsComObject(pLAS)) Marshal.ReleaseComObject(pLAS);
                        return;
                    }

                    // Save the filename
                    stats.m_filenames.Add(filepath);

                    // Keep track of the extent
                    LASSYMBOLSLib.LPCube cube = pLAS.ExtentStr;
                    // Adds the file's XY bounding-box area, |XMax - XMin| * |YMax - YMin|; a file
                    // spanning 1000 by 500 units adds 500000. In group mode the boxes are summed,
                    // so overlapping files count their shared area twice.
                    stats.m_area = stats.m_area + Math.Abs(cube.XMax - cube.XMin) * Math.Abs(cube.YMax - cube.YMin);


                    // Get all the points in an enumerator
                    LASSYMBOLSLib.IEnumLASPoint iEnum;
                    long hr;
                    LASSYMBOLSLib.LASComPoint pt = null;
                    long count = 0L;
                    {
                        // The filter built from /c and /r is passed in, so only points that pass
                        // it reach the loop and the statistics.
                        iEnum = pLAS.PointsBegin((LASSYMBOLSLib.LASDisplayFilter)data.m_pFilter, true, true);
                        // Points are requested one at a time; the return value is used as the
                        // number fetched, so the loop ends once Next returns 0 or less.
                        hr = iEnum.Next(out pt, 1);

                        // Gather all the stats for the points
                        Console.WriteLine("Gathering statistics for '" + filepath + "'");
                        while (hr > 0L)
                        {
                            double z = pt.z;

                            // Update the stats
                            if (stats.m_count + count == 0L)
                            {
                                stats.m_minz = z;
                                stats.m_maxz = z;
                            }
                            else if (z < stats.m_minz)
                            {
                                stats.m_minz = z;
                            }
                            else if (z > stats.m_maxz)
                            {
                                stats.m_maxz = z;
                            }

                            // Count this point
                            count = checked(count + hr);

                            // Get the next point
                            hr = iEnum.Next(out pt, 1);
                        }

                        // Save the counts
                        stats.m_count += count;
                    }

                    // Write these the log
                    if (!data.m_asGroup)
                    {
                        // In per-file mode each file's row is written before the next file is
                        // opened, so a later failure leaves earlier rows in place.
                        WriteStats(data, stats, txtWriter);
                    }
                    Console.WriteLine("'" + filepath + "' completed.");
                    // The enumerator is released before the file it came from, and the variables
                    // are nulled so the released objects are not touched again.
                    if (Marshal.IsComObject(iEnum)) Marshal.ReleaseComObject(iEnum);
                    iEnum = null;
                    pt = null;
                    if (Marshal.IsComObject(pLAS)) Marshal.ReleaseComObject(pLAS);
                    pLAS = null;
                } // foreach

                // Are we reporting these metrics as a group?
                if (data.m_asGroup)
                {
                    // In group mode the single row with totals across all files is written only
                    // here, after the loop.
                    WriteStats(data, stats, txtWriter);
                }

                // Close the file
                txtWriter.Close();
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                Console.WriteLine(Information.Err().GetException().ToString());
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Delegates the statistics to LPFiltersLib's extractor instead of reading points here. All
        /// files are loaded into one LASFiles set, the extractor is configured from CmdData, and
        /// ExecuteTask writes the dataset named by /o. Unlike SaveAsText, this path honours /g
        /// grouping, and it switches off extraction of areas and point densities.
        /// </summary>
        private static void SaveAsShp(CmdData data)
        {
            ProjectData.ClearProjectError();
            try
            {
                // Create the ILASFiles* interface
                LASSYMBOLSLib.ILASFiles pLASFiles = new LASSYMBOLSLib.LASFiles();

                LASSYMBOLSLib.LASFileProperties props = default;
                // The mask names which props fields are filled in (file name, header and state),
                // and the state marks the entry as loaded; the same props value is reused for
                // every file with only FileName changed.
                props.mask = LASSYMBOLSLib.LASFileFlags.lpfFileName | LASSYMBOLSLib.LASFileFlags.lpfHeader | LASSYMBOLSLib.LASFileFlags.lpfState;
                props.state = LASSYMBOLSLib.LASFileFlags.lpfLoaded;
                var lasCol = GetLASFiles(data.m_isFolder, data.m_Path);
                foreach (string filepath in lasCol)
                {
                    props.FileName = filepath;
                    // If any file cannot be added, the run ends before any statistics are
                    // computed, and the set is released first.
                    if (!pLASFiles.AddFile(-1, ref props))
                    {
                        Console.WriteLine("Unable to open '" + filepath + "'");
                        if (Marshal.IsComObject(pLASFiles)) Marshal.ReleaseComObject(pLASFiles);
                        return;
                    }
                } // foreach

                // Create a new stats extractor
                var pStats = new LPFiltersLib.LPStatsExtractor();
                pStats.PointFilter = (LASSYMBOLSLib.LASDisplayFilter)data.m_pFilter;
                pStats.SaveAsShp = true;
                pStats.GroupByAttribute = data.m_grpByAtt;
                pStats.GroupAttribute = data.m_grpAtt;
                // ExtractByFile is the inverse of '/s a', so per-file mode asks for per-file
                // results and group mode for one result over the whole set.
                pStats.ExtractByFile = !data.m_asGroup;
                // The header fields carried into the output are the file name, the first-return
                // count and the minimum and maximum Z.
                pStats.HeaderAttributes = LASSYMBOLSLib.LASHeaderAttributes.lhaFileName | LASSYMBOLSLib.LASHeaderAttributes.lhaFirstReturnCount | LASSYMBOLSLib.LASHeaderAttributes.lhaMinZ | LASSYMBOLSLib.LASHeaderAttributes.lhaMaxZ;
                pStats.ExtractPointCounts = true;
                pStats.ExtractFltlineCounts = true;
                pStats.ExtractPerFltlineCounts = false;
                pStats.ExtractNumClassUsed = true;
                pStats.ExtractPerClassCounts = true;
                pStats.ExtractNumReturnsUsed = true;
                pStats.ExtractPerReturnCounts = true;
                pStats.ExtractPointDensities = false;
                pStats.ExtractAreas = false;
                // One struct is refilled and passed by ref for each item; three items are added
                // (scan angle, intensity and elevation), each asking for the same combination of
                // summary values.
                LPFiltersLib.LPStatsItem stats;
                stats.att = LASSYMBOLSLib.LASPointAttributes.lpaScanAngle;
                stats.values = LASSYMBOLSLib.LPSumInterpValues.lpsiMinSumMean | LASSYMBOLSLib.LPSumInterpValues.lpsiMaxStDevRMS;
                pStats.AddPointStatItem(ref stats);
                stats.att = LASSYMBOLSLib.LASPointAttributes.lpaIntensity;
                stats.values = LASSYMBOLSLib.LPSumInterpValues.lpsiMinSumMean | LASSYMBOLSLib.LPSumInterpValues.lpsiMaxStDevRMS;
                pStats.AddPointStatItem(ref stats);
                stats.att = LASSYMBOLSLib.LASPointAttributes.lpaElevation;
                stats.values = LASSYMBOLSLib.LPSumInterpValues.lpsiMinSumMean | LASSYMBOLSLib.LPSumInterpValues.lpsiMaxStDevRMS;
                pStats.AddPointStatItem(ref stats);

                // Create the output file name
                pStats.SetDatasetFullName(data.m_outFile, false);

                // Initialize the progress bar
                var pb = new ProgressBar();

                // Do the work
                // Task is optional so passing null is OK
                pStats.ExecuteTask(null, (LASSYMBOLSLib.IPointEnumerator)pLASFiles, null, false, pb, false, LASSYMBOLSLib.LPExecutePCTaskMode.LPExecutePCTUnknown, null);
                // Reached only after ExecuteTask returns; if it throws, control goes to the catch
                // below, and neither this message nor the releases run.
                Console.WriteLine("Computing statistics completed.");

                // Release the interfaces
                if (Marshal.IsComObject(pLASFiles)) Marshal.ReleaseComObject(pLASFiles);
                // Only the two COM objects are released explicitly; the ProgressBar is an ordinary
                // managed object.
                if (Marshal.IsComObject(pStats)) Marshal.ReleaseComObject(pStats);
            }
            catch (Exception e)
            {
                ProjectData.SetProjectError(e);
                Console.WriteLine(Information.Err().GetException().ToString());
                ProjectData.ClearProjectError();
            }
        }
        // Progress bar implementation - must implement each method of the ILPProgress interface
        public class ProgressBar : LASSYMBOLSLib.ILPProgress
        {
            public ProgressBar()
            {
            }

            /// <summary>
            /// Always false, so the task is never cancelled from this side.
            /// </summary>
            public bool CancelRequested
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// The setter discards the value, so no percentage is shown; only the messages reach
            /// the console.
            /// </summary>
            public double ProgressAmount
            {
                get
                {
                    // Since this is not used, set value to 0. Not doing so can cause a crash
                    return 0.0d;
                }

                set
                {
                }
            }

            public string ProgressMessage
            {
                get
                {
                    // Since this is not used, set value to "". Not doing so can cause a crash                    
                    return "";
                }

                // Each message the task sets is printed on its own line; this is the only progress
                // output the shapefile path gives.
                set
                {
                    // Print out the update
                    Console.WriteLine(value);
                }
            }
        } // ProgressBar

        // Class for the command line data
        public class CmdData
        {
            /// <summary>
            /// These defaults apply whenever a switch is absent: folder mode on the current
            /// directory, per-file summaries, no grouping and shapefile output. The filter is
            /// narrowed only when /c or /r is given.
            /// </summary>
            public CmdData()
            {
                m_isFolder = true;
                m_Path = Environment.CurrentDirectory;
                m_asGroup = false;
                // An empty name is exactly what Main's length check rejects when /o is missing.
                m_outFile = "";
                m_pFilter = new LASSYMBOLSLib.LASDisplayFilter();
                m_grpByAtt = false; // Possible values: classification,pointsource(flightline),return,#returns,userdata
                // m_grpAtt changes only together with m_grpByAtt in ParseArguments, so this
                // classification value is what SaveAsShp passes when /g is absent or unrecognised.
                m_grpAtt = LASSYMBOLSLib.LASPointAttributes.lpaClassification;
                m_asSHP = true;
            }

            public bool m_isFolder;
            public string m_Path;
            public bool m_asGroup;
            public string m_outFile;
            /// <summary>
            /// The filter is held through its interface, and SaveAsText and SaveAsShp cast it back
            /// to LASDisplayFilter when passing it on.
            /// </summary>
            public LASSYMBOLSLib.ILASDisplayFilter m_pFilter;
            public LASSYMBOLSLib.LASPointAttributes m_grpAtt;
            public bool m_grpByAtt;
            public bool m_asSHP;
        } // CmdData

        // Class for saving the stats
        public class Stats
        {
            public Stats()
            {
                m_count = 0L;
                m_minz = 0.0d;
                m_maxz = 0.0d;
                m_area = 0.0d;
                // A 1-based Collection; in per-file mode it holds exactly one name, which
                // WriteStats reads at index 1.
                m_filenames = new Collection();
            }

            // Methods
            public double GetDensity()
            {
                double density;
                // Returns points per unit of summed extent area; zero area, e.g. a file whose
                // points share one X or one Y, returns 0 instead of dividing by zero. 250000
                // points over an area of 500000 give 0.5.
                if (m_area == 0.0d)
                {
                    density = 0.0d;
                }
                else
                {
                    density = m_count / m_area;
                }

                return density;
            }

            // Variables
            public long m_count;
            /// <summary>
            /// m_minz and m_maxz stay 0 when no point passes the filter, since only the first
            /// counted point seeds them.
            /// </summary>
            public double m_minz;
            public double m_maxz;
            /// <summary>
            /// The sum of bounding-box areas of every file added to this Stats; GetDensity divides
            /// the count by it.
            /// </summary>
            public double m_area;
            public Collection m_filenames;
        } // Stats
    } // module1
}
