namespace Wexclipper.Connectors
{
    /// <summary>
    /// Reading Connector before it is assigned gives null.
    /// </summary>
    static class ConnectorContainer
    {
        /// <summary>
        /// The connector that every upload, download and web preview goes through. Set by Program.Main.
        /// </summary>
        public static WebConnector Connector;
    }
}
