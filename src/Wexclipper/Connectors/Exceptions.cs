using System;

namespace Wexclipper.Connectors
{
    /// <summary>
    /// Thrown when the service answers "nodata".
    /// </summary>
    public class NoDataException : Exception
    {
        // c'tor
        public NoDataException()
        {
        }
    }


    /// <summary>
    /// The message is the service's text after "error ".
    /// </summary>
    public class ServerErrorException : Exception
    {
        public ServerErrorException(string message)
            : base(message)
        {
        }
    }


    public class FileNotAccessibleException : Exception
    {
        public readonly string FileName;

        public FileNotAccessibleException(string fileName)
        {
            FileName = fileName;
        }
    }
}
