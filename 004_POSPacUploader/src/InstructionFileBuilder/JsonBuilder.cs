/*
 * Builds the upload instruction JSON for a POSPac project by filling two text templates, which are
 * loaded once at construction from beside the running assembly. ProcessPospacDataFolder walks the
 * parsed posbatch data and collects one PosbatSource per file to upload. GetSourceFromFilePath
 * shapes each path into those fields. GenerateSourcesJson fills a copy of the source template for
 * each entry, and GenerateInstructionJson joins the entries with commas into the instruction
 * template's <SOURCE_ENTRIES> slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace POSPacUploader
{
    public class JsonBuilder
    {
        private string _sourceTemplate = "";
        private string _instructionTemplate = "";

        /// <summary>
        /// Constructor. This will setup the templates
        /// </summary>
        public JsonBuilder()
        {
            Initialize();
        }

        /// <summary>
        /// This will setup the templates
        /// </summary>
        private void Initialize()
        {
            // Template paths resolve against the assembly's directory, not the working directory.
            // A missing template makes File.ReadAllText throw, so construction fails before any
            // JSON is built.
            var sourceTemplatePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "InstructionFileBuilder/Templates/source-template.json");
            _sourceTemplate = File.ReadAllText(sourceTemplatePath);

            var instructionTemplatePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "InstructionFileBuilder/Templates/upload-instructions_template.json");
            _instructionTemplate = File.ReadAllText(instructionTemplatePath);
        }

        public string GenerateInstructionJson(Posbat project, string posbatPath)
        {
            // Generate all sources json
            var sources = ProcessPospacDataFolder(project, posbatPath);
            var allSources = GenerateSourcesJson(sources);
            var sourceString = "";
            // A comma goes after each entry and the last one is trimmed, so {a},{b}, becomes
            // {a},{b}. The list always holds at least the posbatch entry, so the trim always has a
            // comma to remove.
            allSources.ForEach(item => sourceString = sourceString + item + ",");
            sourceString = sourceString.Substring(0, sourceString.Length - 1);

            return _instructionTemplate.Replace("<SOURCE_ENTRIES>", sourceString);
        }

        private List<string> GenerateSourcesJson(List<PosbatSource> sources)
        {
            var sourceList = new List<string>();
            foreach (var source in sources)
            {
                // Each Replace swaps every occurrence of its placeholder, and the output keeps the
                // order in which ProcessPospacDataFolder added the sources.
                var sourceItem = _sourceTemplate
                                        .Replace("<SOURCE_ABSOLUTE_PATH>", source.AbsolutePath)
                                        .Replace("<SOURCE_PATH>", source.SourcePath)
                                        .Replace("<DATA_GROUPS>", source.Datagroup)
                                        .Replace("<FILE_EXTENSION>", source.Extension);

                sourceList.Add(sourceItem);
            }

            return sourceList;
        }

        /// <summary>
        /// Sources are gathered in a fixed order: the posbatch file, then the photo ID file,
        /// single-base files, RTX base files and POS files. The posbatch file has an empty folder,
        /// so its SourcePath is its bare name. No duplicate paths are removed, so a file listed
        /// both as a single-base file and as an RTX file appears twice.
        /// </summary>
        private List<PosbatSource> ProcessPospacDataFolder(Posbat posbat, string posbatPath)
        {
            var pospacFiles = new List<PosbatSource>();

             //Adding POSBAT
            pospacFiles.Add(GetSourceFromFilePath(posbatPath, "", "posbatch"));

            // PhotoId file
            var extOrientation = posbat.POSBatch.Project.ExteriorOrientation;
            // Only the first exterior orientation entry is checked for a photo ID file.
            if (extOrientation != null && extOrientation[0].CustomSettings != null && extOrientation[0].CustomSettings.PhotoIDFile != null )
            {
                pospacFiles.Add(GetSourceFromFilePath(extOrientation[0].CustomSettings.PhotoIDFile, "photoid/", "photo_ids"));
            }
            

            // Base station files
            if (posbat.POSBatch.Project.Process?.SingleBaseList != null)
            {
                foreach (var item in posbat.POSBatch.Project.Process.SingleBaseList)
                {
                    foreach (var basefile in item.DataFile)
                    {
                        pospacFiles.Add(GetSourceFromFilePath(basefile, "base/", "base_stations"));
                    }
                }
            }

            // RTX coordinates 
            if (posbat.POSBatch.Project.ComputeRTXCoordinates != null && posbat.POSBatch.Project.ComputeRTXCoordinates.BaseStation != null)
            {
                foreach (var rtxBaseStation in posbat.POSBatch.Project.ComputeRTXCoordinates.BaseStation)
                {
                    // RTX base station entries without a DataFile are skipped.
                    if (rtxBaseStation.DataFile != null)
                    {
                        pospacFiles.Add(GetSourceFromFilePath(rtxBaseStation.DataFile, "base/", "base_stations"));
                    }
                }
            }

            // We only want to process the POS files that are needed based on the FirstPosFile and LastPosFile and not whole folder
            if (posbat.POSBatch.Project.Extract?.FirstPosFile != null)
            {
                // POS files are picked only when both bounds are set, and only from the folder
                // that holds FirstPosFile.
                if (posbat.POSBatch.Project.Extract?.LastPosFile != null)
                {
                    var posfilesInFolder = Directory.GetFiles(Directory.GetParent(posbat.POSBatch.Project.Extract?.FirstPosFile).FullName);
                    // The range follows the default string sort order of the listed paths, not any
                    // number parsed from the names.
                    Array.Sort(posfilesInFolder);

                    var start = false;
                    Log.Instance.Debug("-------------------------------------------------------------------");
                    Log.Instance.Debug("First Pos file: " + posbat.POSBatch.Project.Extract?.FirstPosFile);
                    Log.Instance.Debug("Last Pos file: " + posbat.POSBatch.Project.Extract?.LastPosFile);
                    Log.Instance.Debug("\nFiles to create source");

                    // Example: with the sorted files a.001 to a.004, first a.002 and last a.003,
                    // start turns on at a.002, both a.002 and a.003 are added, and then the loop
                    // breaks. If first equals last, one file is added. If no name matches
                    // FirstPosFile, none are added.
                    for (int i = 0; i < posfilesInFolder.Length; i++)
                    {
                        // Only file names are compared, and case is ignored, so the directory part
                        // of FirstPosFile need not match the listing.
                        if (Path.GetFileName(posfilesInFolder[i]).Equals(Path.GetFileName(posbat.POSBatch.Project.Extract?.FirstPosFile),StringComparison.InvariantCultureIgnoreCase))
                        {
                            start = true;
                        }

                        if (start)
                        {
                            Log.Instance.Debug(posfilesInFolder[i]);
                            pospacFiles.Add(GetSourceFromFilePath(posfilesInFolder[i], "pos/", "positions"));
                        }

                        // This check runs after the add, so LastPosFile itself is included. It
                        // runs even before start is set, so a LastPosFile that sorts ahead of
                        // FirstPosFile stops the loop with nothing added. A LastPosFile that is
                        // never found lets the run continue to the end of the folder.
                        if (Path.GetFileName(posfilesInFolder[i]).Equals(Path.GetFileName(posbat.POSBatch.Project.Extract?.LastPosFile), StringComparison.InvariantCultureIgnoreCase))
                        {
                            start = false;
                            break;
                        }
                    }
                }
            }

            return pospacFiles;
        }

        private PosbatSource GetSourceFromFilePath(string filepath, string sourcefolder, string datagroup)
        {
            // Example: C:\proj\base\site1.t02 with folder base/ gives AbsolutePath
            // C:/proj/base/site1, SourcePath base/site1 and Extension T02. A path with no
            // extension keeps its full text apart from slashes and gets an empty Extension.
            var ext = Path.GetExtension(filepath);
            var filename = Path.GetFileNameWithoutExtension(filepath);

            return new PosbatSource()
            {
                AbsolutePath = filepath.Substring(0, filepath.Length - ext.Length).Replace('\\', '/'),
                SourcePath = (sourcefolder + filename).Replace('\\', '/'),
                Extension = ext.TrimStart('.').ToUpper(),
                Datagroup = datagroup,
            };
        }
    }

    /// <summary>
    /// Holds one upload entry; GenerateSourcesJson reads its AbsolutePath, SourcePath, Datagroup
    /// and Extension.
    /// </summary>
    public class PosbatSource
    {
        public string FileType { get; set; }
        public string AbsolutePath { get; set; }
        public string SourcePath { get; set; }
        public string Datagroup { get; set; }
        public string Extension { get; set; }
    }
}
