/*
 * Contract the controller calls to list, record and dismiss health problems by kind.
 */
using Backend.Controllers;

namespace Backend.Services;

public interface IHealthService
{
    Task<List<KeyValuePair<HealthProblem, string>>> GetProblemsAsync();
    void PostProblem(HealthProblem problem, string message);
    void DismissProblem(HealthProblem problem);
}
