/*
 * WCF fault detail for a refused content overwrite, naming the upload token, content id, a message
 * and a numeric error code.
 */
using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadFaults
{
    /// <summary>
    /// Name and Namespace must match the service's contract for the fault detail to deserialize
    /// into this type.
    /// </summary>
    [DataContract(Name = "ContentOverwriteFault", Namespace = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Faults")]
    public class ContentOverwriteFault
    {
        [DataMember]
        public string UploadToken { get; set; }

        [DataMember]
        public int ContentId { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }
    }
}
