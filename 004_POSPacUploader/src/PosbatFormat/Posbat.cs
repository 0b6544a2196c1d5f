/*
 * Outermost wrapper whose only field, POSBatch, holds the batch body.
 */
using System.Xml.Serialization;

namespace POSPacUploader
{
    public class Posbat
    {
        public Batch POSBatch;
    }
}
