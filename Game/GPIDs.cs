using UnityEngine;

/// <summary>
/// Online achievement and leaderboard identifiers, kept as compile-time constants.
/// </summary>
public static class GPIDs {
	// Achievement and Leaderboard IDs Below
	public const string leaderboard_skulls = "LEADERBOARD_ID_PLACEHOLDER";
}
