/*
 * Closed family of client update messages: the private constructor admits only nested subclasses,
 * each exposing a constant Type string and RemoteId.
 */
namespace Backend.Services;

public class ClientUpdate
{
    private ClientUpdate()
    {
    }

    public class CheckStatus : ClientUpdate
    {
        public string Type => "check_status";

        public required int CheckId { get; set; }
        public required int RemoteId { get; set; }
    }

    public class Heartbeat : ClientUpdate
    {
        public string Type => "heartbeat";

        public required int RemoteId { get; set; }
    }
}
