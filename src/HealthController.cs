/*
 * Serves the health problem list over HTTP under /health: GET returns the current problems, POST
 * records a message for one kind and DELETE dismisses it, each passing straight to IHealthService.
 */
using Backend.Services;
using Microsoft.AspNetCore.Mvc;

namespace Backend.Controllers;

[ApiController]
[Route("health")]
public class HealthController(IHealthService healthService) : ControllerBase
{
    [HttpGet]
    public Task<List<KeyValuePair<HealthProblem, string>>> Get() => healthService.GetProblemsAsync();

    /// <summary>
    /// The problem comes from the route segment, and message, a simple type outside the route,
    /// binds from the query string.
    /// </summary>
    [HttpPost("{problem}")]
    public void Post(HealthProblem problem, string message) => healthService.PostProblem(problem, message);

    [HttpDelete("{problem}")]
    public void Delete(HealthProblem problem) => healthService.DismissProblem(problem);
}
