/*
 * Timed semaphore wait that throws TimeoutException instead of returning false when the timeout
 * elapses.
 */
namespace Backend.Util;

public static class SemaphoreSlimExtensions
{
    public static async Task WaitOrThrowAsync(this SemaphoreSlim semaphore, TimeSpan timeout)
    {
        if (!await semaphore.WaitAsync(timeout))
        {
            // Nothing was acquired on this path, so the caller must not release the semaphore.
            throw new TimeoutException("Could not acquire semaphore");
        }
    }
}
