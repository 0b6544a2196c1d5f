/*
 * Uploads a project's files to signed URLs, running up to ten files at a time. Plain files go up
 * in one PUT. .posbat batch files are first rewritten so their file references point to the
 * folders used on the server. Files marked multipart are read in chunks whose size comes from the
 * workflow interactor. Each chunk is PUT to a numbered part URL, and the parts are then assembled
 * through CompleteMultipartUploadAPI. The outcome is reported as SUCCESS or FAILURE inside an
 * APIResult that this class builds itself, without the base response parsing.
 */
using POSPacUploader.API.Interfaces;
using POSPacUploader.OperationControl;
using POSPacUploader.API.Models.APIRequestObjects;
using POSPacUploader.API.Models.APIResultObjects;
using POSPacUploader.Models;
using POSPacUploader.Models.Response;
using POSPacUploader.Models.ResultObjects;
using System;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Net;

namespace POSPacUploader.API
{
    public class StartUploadAPI : BaseProjectAPI<StartUploadResult, object>, IStartUploadAPI
    {
        /// <summary>
        /// Supplies the multipart part size. It must be non-null before performMultipartUpload
        /// runs.
        /// </summary>
        protected OperationWorkflowInteractor _interactor;
        public StartUploadAPI(OperationWorkflowInteractor interactor)
        {
            _interactor = interactor;
        }
        /// <summary>
        /// The access token is used only to complete multipart uploads. Single PUTs to signed URLs
        /// send no Authorization header.
        /// </summary>
        public APIResult<StartUploadResult> StartUpload(IRestClient restClient, FileUrlDetails[] urls, string directoryPath,string accessToken)
        {
            APIResult<StartUploadResult> apiResult = new APIResult<StartUploadResult>();
            StartUploadResult result = new StartUploadResult();
            // The result starts as SUCCESS and changes only if some upload returned a status other
            // than OK.
            result.Result = StartUploadStatus.SUCCESS;

            // This flag is shared by all parallel iterations. Any of them may set it to true, and
            // none sets it back.
            bool uploadFailed = false;

            // Exceptions thrown inside the loop body, for example from File.ReadAllBytes or XML
            // loading, come out of Parallel.ForEach as an AggregateException. They are not counted
            // in the FAILURE status.
            Parallel.ForEach(urls, new ParallelOptions { MaxDegreeOfParallelism = 10 }, (urlObject, state) =>
            {
                HttpResponse response;
                byte[] inputBytes = null;
                // Each file is looked up by its server-side name inside the local directory. For
                // example, directoryPath "D:\run" and name "a.pos" give "D:\run\a.pos".
                string filePath = Path.Combine(directoryPath, urlObject.Name);
                string filePathExtension = Path.GetExtension(filePath);

                if (urlObject.IsMultipart == true)
                {
                    response = performMultipartUpload(restClient, filePath, urlObject, accessToken);
                }
                else
                {
                    // The extension test ignores case, so ".POSBAT" is also rewritten. Other files
                    // are sent byte for byte.
                    inputBytes =
                        filePathExtension.ToLower() == ".posbat" ?
                            getPosbatWithUpdatedPath(filePath) : File.ReadAllBytes(filePath);

                    response = restClient.ExecuteRequest(urlObject.Url, "PUT", inputBytes);
                }
                // Only 200 OK counts as success. A 201 or 204 from the storage endpoint would mark
                // the whole upload as failed.
                if (response.Status != System.Net.HttpStatusCode.OK)
                {
                    uploadFailed = true;
                    // Break stops iterations that have not started yet. Uploads already running
                    // finish, and their results do not change the outcome.
                    state.Break();
                }
            });

            if (uploadFailed == true)
            {
                result.Result = StartUploadStatus.FAILURE;
            }
            apiResult.Result = result;

            return apiResult;
        }

        private byte[] getPosbatWithUpdatedPath(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the batch file does not fetch external DTDs or entities.
            doc.XmlResolver = null;

            doc.Load(filePath);

            //Kernel tag modification - Kernel tag should always be "Mission 1"
            XmlNode kernelList = doc.SelectSingleNode("/Batch/Project/Kernel");
            if (kernelList != null)
            {
                // The kernel name is forced to the result mission folder name, so the server finds
                // processing output under a known folder.
                if (kernelList.InnerText != ApplicationConstants.RESULT_MISSION_FOLDER_NAME)
                {
                    kernelList.InnerText = ApplicationConstants.RESULT_MISSION_FOLDER_NAME;
                }
            }

            // FirstPOSFile and LastPosFile tag modification
            // Updated the FirstPOSFile and LastPosFile as according to
            // the folder structure we are uploading the files in server

            XmlNode firstPosFile = doc.SelectSingleNode("/Batch/Project/Extract/FirstPosFile");
            XmlNode lastPosFile = doc.SelectSingleNode("/Batch/Project/Extract/LastPosFile");
            // Both nodes must exist. If only one of FirstPosFile and LastPosFile is present,
            // neither is rewritten.
            if (firstPosFile != null && lastPosFile != null)
            {

                // Only the file name is kept and placed under posFiles. For example,
                // "C:\data\day1\x.000" becomes "posFiles\x.000".
                firstPosFile.InnerText = modifyPath(firstPosFile.InnerText, "posFiles" + Path.DirectorySeparatorChar);
                lastPosFile.InnerText = modifyPath(lastPosFile.InnerText, "posFiles" + Path.DirectorySeparatorChar);
            }


            //SingleBaseStation tag modification
            XmlNodeList singleBaseStations = doc.SelectNodes("/Batch/Project/Process/SingleBaseList/BatchBaseStationCoordinateInfo");
            if (singleBaseStations != null)
            {
                foreach (XmlNode singleBaseStation in singleBaseStations)
                {
                    XmlNodeList singleBaseDataFiles = singleBaseStation.SelectNodes("DataFile");

                    foreach (XmlNode baseStationDataFile in singleBaseDataFiles)
                    {
                        // Base station data files are moved under the base folder. Every DataFile
                        // under every single-base entry is rewritten.
                        baseStationDataFile.InnerText = modifyPath(baseStationDataFile.InnerText, "base" + Path.DirectorySeparatorChar);
                    }
                }
            }


            //Exterior Orientation Photo ID tag modification
            XmlNodeList ExteriorOrientationList = doc.SelectNodes("/Batch/Project/ExteriorOrientation");
            if (ExteriorOrientationList != null)
            {
                foreach (XmlNode Exterior in ExteriorOrientationList)
                {
                    // The indexer returns the first child element with that name, or null. Missing
                    // CustomSettings or PhotoIDFile elements are skipped.
                    XmlNode CustomSettings = Exterior["CustomSettings"];
                    if (CustomSettings != null)
                    {
                        XmlNode PhotoIDFile = CustomSettings["PhotoIDFile"];
                        if (PhotoIDFile != null)
                        {
                            PhotoIDFile.InnerText = modifyPath(PhotoIDFile.InnerText, "PhotoId" + Path.DirectorySeparatorChar);
                        }

                    }
                }
            }

            //Lidar tag modification
            XmlNodeList lidarFiles = doc.SelectNodes("/Batch/Project/Lidar");
            if (lidarFiles != null)
            {
                foreach (XmlNode lidarFile in lidarFiles)
                {
                    foreach (XmlNode node in lidarFile.SelectNodes("LidarFile"))
                    {
                        if (node != null)
                        {
                            node.InnerText = modifyPath(node.InnerText, "Lidar" + Path.DirectorySeparatorChar);
                        }
                    }
                }
            }

            //Validation BaseStation tag
            XmlNodeList validationBaseStationList = doc.SelectNodes("/Batch/Project/ComputeRTXCoordinates/BaseStation");
            if(validationBaseStationList != null)
            {
                foreach (XmlNode validationBaseStation in validationBaseStationList)
                {
                    XmlNode validationDataNode = validationBaseStation["DataFile"];
                    if (validationDataNode != null)
                    {
                        validationDataNode.InnerText = modifyPath(validationDataNode.InnerText, "base" + Path.DirectorySeparatorChar);
                    }
                }
            }

            // Custom files tag modification
            XmlNodeList CustomFilesList = doc.GetElementsByTagName("CustomFiles");
            
            // Only the first CustomFiles element found anywhere in the document is handled. Each
            // of its child nodes is pointed into customFiles.
            if (CustomFilesList.Count != 0 && CustomFilesList[0].ChildNodes != null)
            {
                foreach (XmlNode fileNode in CustomFilesList[0].ChildNodes)
                {
                    if (fileNode != null)
                    {
                        fileNode.InnerText = modifyPath(fileNode.InnerText, "customFiles" + Path.DirectorySeparatorChar);
                    }
                }

            }

            // The edited document is sent as UTF-8 text from OuterXml, not the original file
            // bytes.
            return System.Text.Encoding.UTF8.GetBytes(doc.OuterXml);
        }

        /// <summary>
        /// Keeps only the file name and joins it to the server folder prefix given, for example
        /// "Lidar\" + "scan.las".
        /// </summary>
        private string modifyPath(string originalPath, string newPath)
        {
            string fileName = Path.GetFileName(originalPath);
            return newPath + fileName;
        }

        public HttpResponse performMultipartUpload(IRestClient restClient, string filePath, FileUrlDetails fileInfo, string accessToken)
        {

            // The part size is read once per file. It sets the buffer length, and the buffer
            // shrinks only for the last, shorter part.
            int partSize = _interactor.GetFileSizeForMultipartUpload();
            byte[] buffer = new byte[partSize];
            int index = 1;
            // This placeholder is returned with BadRequest if an exception happens before any part
            // gets a response.
            HttpResponse response = new HttpResponse();
            List<PartETag> partETags = new List<PartETag>();


            // FileStream Reads file in blocks and we pass
            // that each block to the request as content
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // totalSize tracks how many bytes remain after each part, and is used to size the
                // final buffer.
                long totalSize = stream.Length;
                try
                {
                    // An empty file makes the first Read return 0. No part is sent, and assembly
                    // is then requested with an empty part list.
                    while (stream.Read(buffer, 0, partSize) != 0)
                    {
                        // Worked example: 25 bytes with 10-byte parts. After part 1, 15 remain.
                        // After part 2, 5 remain, so the buffer shrinks to 5. Part 3 sends 5 bytes
                        // and leaves 0, and the next Read returns 0.
                        totalSize = totalSize - partSize;
                        string eTag = "";

                        // The signed URL carries a partNumber=* placeholder. Part numbers start at
                        // 1 and match the ETag list sent at assembly.
                        var finalUrl = fileInfo.Url.Replace("partNumber=*", "partNumber=" + index);
                        
                        response = restClient.ExecuteRequest(
                            finalUrl,
                            "PUT", buffer);

                        if (response.Status != HttpStatusCode.OK)
                        {
                            // Throwing here sends control to the catch below. The catch logs the
                            // body and returns BadRequest, so the parallel loop records a failure
                            // without an exception escaping.
                            throw new Exception(response.ResponseData);
                        }
                        // The storage service returns each part's ETag in a header. The assembly
                        // call needs every part's number paired with its ETag.
                        eTag = response.ResponseHeaders.Get("ETag");
                        partETags.Add(new PartETag { PartNumber = index, ETag = eTag });
                        index++;

                        if (totalSize > 0 && totalSize < partSize)
                        {
                            // Shrinking the buffer keeps the last PUT from sending leftover bytes
                            // of the previous part.
                            buffer = new byte[totalSize];
                            partSize = Convert.ToInt32(totalSize);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Instance.Error("Caught exception while performing Multipart upload \n " + e);
                    response.Status = HttpStatusCode.BadRequest;
                    return response;
                }

            }

            MultipartUploadParts uploadParts = new MultipartUploadParts();
            uploadParts.parts = partETags;
            CompleteMultipartUploadRequestParams requestParams = new CompleteMultipartUploadRequestParams
            {
                fileId = fileInfo.Id,
                uploadParts = uploadParts
            };

            CompleteMultipartUploadAPI completeMultipartUploadApi = new CompleteMultipartUploadAPI();
            try
            {
               // Returns the raw assembly response. StartUpload treats any status other than OK as
               // a failed upload.
               return completeMultipartUploadApi.CompleteMultipartUpload(restClient, accessToken, requestParams);
            }
            catch (Exception e)
            {
                Log.Instance.Error("Caught exception while completing Multipart upload \n " + e);
                response.Status = HttpStatusCode.BadRequest;
                return response;
            }
            
        }
    }
}
