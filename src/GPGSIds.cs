/*
 * Holds string constants that identify achievements and leaderboards, so game code refers to each
 * ID through a named field instead of repeating a literal. Because the fields are const, each
 * value is compiled into every caller, so changing one means rebuilding the code that uses it.
 */
using UnityEngine;

public static class GPGSIds 
{
	public const string achievement_night_schedule = "YOUR_ACHIEVEMENT_NIGHT_SCHEDULE_ID";
	public const string achievement_logistics_manager = "YOUR_ACHIEVEMENT_LOGISTICS_MANAGER_ID";
	public const string achievement_sentry_time = "YOUR_ACHIEVEMENT_SENTRY_TIME_ID";
	public const string achievement_night_officer = "YOUR_ACHIEVEMENT_NIGHT_OFFICER_ID";
	public const string achievement_saturday_night = "YOUR_ACHIEVEMENT_SATURDAY_NIGHT_ID";
	public const string achievement_logistics_intern = "YOUR_ACHIEVEMENT_LOGISTICS_INTERN_ID";
	public const string achievement_gate_recruit = "YOUR_ACHIEVEMENT_GATE_RECRUIT_ID";
	/// <summary>
	/// Leaderboard IDs sit among the achievement IDs; only the leaderboard_ prefix, not their
	/// position, sets them apart.
	/// </summary>
	public const string leaderboard_mall_highscore = "YOUR_LEADERBOARD_MALL_HIGHSCORE_ID";
	public const string achievement_monday = "YOUR_ACHIEVEMENT_MONDAY_ID";
	public const string achievement_base_commander = "YOUR_ACHIEVEMENT_BASE_COMMANDER_ID";
	public const string achievement_friday_night = "YOUR_ACHIEVEMENT_FRIDAY_NIGHT_ID";
	public const string leaderboard_militar_base_highscore = "YOUR_LEADERBOARD_MILITAR_BASE_HIGHSCORE_ID";
	public const string leaderboard_port_highscore = "YOUR_LEADERBOARD_PORT_HIGHSCORE_ID";
	public const string achievement_sunday = "YOUR_ACHIEVEMENT_SUNDAY_ID";
	public const string achievement_24h_logistics = "YOUR_ACHIEVEMENT_24H_LOGISTICS_ID";
	public const string achievement_guard_sergeant = "YOUR_ACHIEVEMENT_GUARD_SERGEANT_ID";
	public const string achievement_port_director = "YOUR_ACHIEVEMENT_PORT_DIRECTOR_ID";
	public const string achievement_wednesday = "YOUR_ACHIEVEMENT_WEDNESDAY_ID";
}
