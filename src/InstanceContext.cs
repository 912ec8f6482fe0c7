/*
 * Shared per-instance state holding the current health message for each problem kind.
 */
using Backend.Controllers;

namespace Backend;

public class InstanceContext
{
    /// <summary>
    /// readonly fixes only the reference; entries are still added, replaced and removed.
    /// </summary>
    public readonly Dictionary<HealthProblem, string> healthProblems = new();
}
