namespace Wexclipper.Connectors
{
    public class Response
    {
        public readonly ConnectionStatus Status;
        public readonly string ResponseText;

        public Response(ConnectionStatus status, string responseText = null)
        {
            Status = status;
            ResponseText = responseText;
        }
    }
}
