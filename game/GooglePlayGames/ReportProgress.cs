using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Delegate defined to report progress on correpsonding
    /// processes within the GooglePlayGames client. It
    /// recieves a id (for the process specified, either
    /// an achievement id or a leaderboard id) and a progress
    /// value between 0 and 1 and a callback when the
    /// Add progress call is complete. The boolean represents
    /// success of the add progress call.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress,
                                        Action<bool> callback);
}
