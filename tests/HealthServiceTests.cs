/*
 * Tests HealthService directly, with a fresh InstanceContext and a no-op logger. It checks that
 * posted problems are listed with a parenthesized prefix before the message, that posting a kind
 * again replaces its message, and that dismissing removes only that kind. Reads are polled because
 * the tests allow changes to appear after a short delay.
 */
using Backend.Controllers;
using Backend.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Backend.Tests;

using Problems = List<KeyValuePair<HealthProblem, string>>;

public class HealthServiceTests
{
    /// <summary>
    /// xUnit builds a new test class instance per test, so each test starts with an empty problem
    /// dictionary.
    /// </summary>
    private readonly HealthService service = new(NullLogger<HealthService>.Instance, new InstanceContext());

    private static bool BothListed(Problems problems) => problems.Exists(p => p.Key == HealthProblem.CheckFailed)
        && problems.Exists(p => p.Key == HealthProblem.HeartbeatMissed);

    /// <summary>
    /// Re-reads the list every 10 ms until the condition holds or about 2 seconds pass, then
    /// returns the last list either way, so a timeout surfaces as a failed assertion on real data
    /// rather than as an exception.
    /// </summary>
    private async Task<Problems> ProblemsWhen(Func<Problems, bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(2);
        var problems = await service.GetProblemsAsync();
        while (!condition(problems) && DateTime.UtcNow < deadline)
        {
            await Task.Delay(10);
            problems = await service.GetProblemsAsync();
        }
        return problems;
    }

    [Fact]
    public async Task PostedProblemsAreListedAndARepeatReplacesTheMessage()
    {
        service.PostProblem(HealthProblem.HeartbeatMissed, "no heartbeat");
        service.PostProblem(HealthProblem.CheckFailed, "check 7 failed");
        var problems = await ProblemsWhen(BothListed);
        // The pattern needs a non-empty parenthesized prefix, one space, then the posted message
        // verbatim.
        Assert.Matches(@"^\(.+\) no heartbeat$", problems.Single(p => p.Key == HealthProblem.HeartbeatMissed).Value);
        Assert.Matches(@"^\(.+\) check 7 failed$", problems.Single(p => p.Key == HealthProblem.CheckFailed).Value);

        // Posting CheckFailed again must replace its entry, because Single throws if the old and
        // new messages both remain.
        service.PostProblem(HealthProblem.CheckFailed, "check 8 failed");
        problems = await ProblemsWhen(p => p.Exists(e => e.Value.EndsWith("check 8 failed")));
        Assert.Matches(@"^\(.+\) check 8 failed$", problems.Single(p => p.Key == HealthProblem.CheckFailed).Value);
    }

    [Fact]
    public async Task DismissRemovesOnlyThatProblem()
    {
        service.PostProblem(HealthProblem.HeartbeatMissed, "no heartbeat");
        service.PostProblem(HealthProblem.CheckFailed, "check failed");
        await ProblemsWhen(BothListed);

        service.DismissProblem(HealthProblem.CheckFailed);
        var problems = await ProblemsWhen(p => !p.Exists(e => e.Key == HealthProblem.CheckFailed));
        // Assert.Single fails if CheckFailed lingers or if HeartbeatMissed was removed as well.
        Assert.Equal(HealthProblem.HeartbeatMissed, Assert.Single(problems).Key);
    }
}
