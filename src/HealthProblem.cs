/*
 * Kinds of health problem, used as keys so each kind is reported once.
 */
namespace Backend.Controllers;

public enum HealthProblem
{
    HeartbeatMissed,
    CheckFailed
}
