/*
 * Reports an error on a WCF service channel with the endpoint involved, the exception and message,
 * and whether it is terminating; nothing is checked for null and nothing can be changed after
 * construction.
 */
using System;
using System.ServiceModel;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class ServiceChannelErrorEventArgs: EventArgs
    {
        public ServiceChannelErrorEventArgs(EndpointAddress endpoint, Exception exception, string message, bool isTerminating)
        {
            Endpoint = endpoint;
            Exception = exception;
            ErrorMessage = message;
            IsTerminating = isTerminating;
        }

        public EndpointAddress Endpoint
        {
            get;
            private set;
        }

        public Exception Exception
        {
            get;
            private set;
        }

        public string ErrorMessage
        {
            get;
            private set;
        }

        public bool IsTerminating
        {
            get;
            private set;
        }
    }
}
