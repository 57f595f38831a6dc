using System.Threading.Tasks;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Acquires the station's print-target snapshot and folds it into the autonomous settings.
/// </summary>
public interface IPrintTargetSeeder
{
    /// <summary>The last snapshot.</summary>
    PrintTargetSnapshot Cached { get; }

    /// <summary>
    /// Refetches the snapshot from the server.
    /// </summary>
    Task<PrintTargetSnapshot> RefreshAsync();

    /// <summary>
    /// The settings to run with, with the snapshot folded in.
    /// </summary>
    AutonomousPrintSettings Seed(AutonomousPrintSettings current, PrintTargetSnapshot snapshot);
}
