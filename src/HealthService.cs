/*
 * Keeps the reported health problems in the injected instance context and guards this service's
 * reads and writes with a single-slot semaphore. GetProblemsAsync waits for the lock with a
 * five-second timeout and returns a copied list. Posts and dismissals request the lock at once,
 * then apply their change on a background task, so callers never block.
 */
using Backend.Controllers;
using Backend.Util;

namespace Backend.Services;

public class HealthService(ILogger<HealthService> logger, InstanceContext context) : IHealthService
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5.0);
    /// <summary>
    /// A count of one serializes access to the problem collection across concurrent requests and
    /// the background tasks.
    /// </summary>
    private readonly SemaphoreSlim semaphore = new(1, 1);

    public async Task<List<KeyValuePair<HealthProblem, string>>> GetProblemsAsync()
    {
        await semaphore.WaitOrThrowAsync(Timeout);
        try
        {
            // ToList copies the entries under the lock, so callers can enumerate the result
            // without racing later posts or dismissals.
            return context.healthProblems.ToList();
        }
        finally
        {
            semaphore.Release();
        }
    }

    public void PostProblem(HealthProblem problem, string message)
    {
        logger.LogWarning("Health problem reported: {problem}", problem);
        // Fire-and-forget so reporting never blocks the caller; a later report for the same
        // problem overwrites the earlier message. Waits queue in call order.
        var wait = semaphore.WaitAsync(Timeout);
        _ = Task.Run(async () =>
        {
            var acquiredLock = await wait;
            if (!acquiredLock)
            {
                logger.LogError("Health problem reported but could not acquire semaphore to add it");
                return;
            }

            try
            {
                context.healthProblems[problem] =
                    $"({DateTimeOffset.UtcNow}) {message}";
            }
            finally
            {
                semaphore.Release();
            }
        });
    }

    public void DismissProblem(HealthProblem problem)
    {
        logger.LogInformation("Health problem dismissed: {problem}", problem);
        var wait = semaphore.WaitAsync(Timeout);
        _ = Task.Run(async () =>
        {
            var acquiredLock = await wait;
            if (!acquiredLock)
            {
                // On timeout the dismissal is dropped without logging, and the problem stays
                // listed.
                return;
            }

            try
            {
                context.healthProblems.Remove(problem);
            }
            finally
            {
                semaphore.Release();
            }
        });
    }
}
