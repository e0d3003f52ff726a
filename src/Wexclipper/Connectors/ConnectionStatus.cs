namespace Wexclipper.Connectors
{
    /// <summary>
    /// Result of a post: "ok", "warning ..." or any other answer.
    /// </summary>
    public enum ConnectionStatus
    {
        OK,
        Warning,
        Error
    }
}
