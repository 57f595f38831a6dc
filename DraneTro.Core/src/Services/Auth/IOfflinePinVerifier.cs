/*
 * Enrols staff PINs on the device, verifies a staff id and PIN, checks enrolment, and forgets all
 * enrolments.
 */
using System.Threading.Tasks;

namespace DraneTro.Core.Services.Auth;

public interface IOfflinePinVerifier
{
    Task EnrollAsync(string staffId, string pin);
    Task<OfflinePinResult> VerifyAsync(string staffId, string pin);
    Task<bool> IsEnrolledAsync(string staffId);
    Task ForgetAllAsync();
}
