/*
 * WCF fault detail for a file token problem, with the file name, the token value as text, a
 * message and an error code.
 */
using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadFaults
{
    [DataContract(Name = "FileTokenFault", Namespace = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Faults")]
    public class FileTokenFault
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }
    }

}
