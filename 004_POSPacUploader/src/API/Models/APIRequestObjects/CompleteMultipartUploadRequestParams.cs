/*
 * Pairs a file ID with a list of part ETags; the fields have no JSON attributes, so they serialize
 * as fileId, uploadParts and parts.
 */
using POSPacUploader.Models.ResultObjects;
using System.Collections.Generic;

namespace POSPacUploader.API.Models.APIRequestObjects
{
    public class CompleteMultipartUploadRequestParams
    {
        public string fileId;
        public MultipartUploadParts uploadParts;
    }

    public class MultipartUploadParts
    {
        public List<PartETag> parts;
    }
}
