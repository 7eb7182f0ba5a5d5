/*
 * WCF fault detail for a failed upload; the contract's Name and Namespace must match what the
 * service sends.
 */
using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadFaults
{
    [DataContract(Name = "FileUploadFault", Namespace = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Faults")]
    public class FileUploadFault
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }
    }

}
