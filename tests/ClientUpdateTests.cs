/*
 * Checks that each ClientUpdate subtype serializes under web JSON defaults to camelCase
 * properties, led by its type tag.
 */
using System.Text.Json;
using Backend.Services;
using Xunit;

namespace Backend.Tests;

public class ClientUpdateTests
{
    [Fact]
    public void EachUpdateKindSerializesWithItsTypeTag()
    {
        ClientUpdate[] updates = [new ClientUpdate.CheckStatus { CheckId = 7, RemoteId = 3 }, new ClientUpdate.Heartbeat { RemoteId = 4 }];
        // Serializing with the runtime type keeps the subtype's own properties, and the expected
        // strings fix property order and exact tag values.
        Assert.Equal(
            ["""{"type":"check_status","checkId":7,"remoteId":3}""", """{"type":"heartbeat","remoteId":4}"""],
            updates.Select(u => JsonSerializer.Serialize(u, u.GetType(), JsonSerializerOptions.Web)));
    }
}
