/*
 * Static tables of leaderboard and achievement identifiers. PlayerDiggerSettings.unlock indexes
 * the digger table by digger ID, so its order must follow the digger IDs.
 */
using UnityEngine;

internal struct GameCenter {

    public static string[] skiLeaderboardsTable = new string[]
    { "LEADERBOARD_ID_1","LEADERBOARD_ID_2", "LEADERBOARD_ID_3"};

    public static string[] diggerUnlockingTable = new string[]
    {"ACHIEVEMENT_ID_DIGGER_1", "ACHIEVEMENT_ID_DIGGER_2", "ACHIEVEMENT_ID_DIGGER_3", "ACHIEVEMENT_ID_DIGGER_4", "ACHIEVEMENT_ID_DIGGER_5", "ACHIEVEMENT_ID_DIGGER_6", "ACHIEVEMENT_ID_DIGGER_7" };

    public static string[] bonesUnlockingTable = new string[]
    {"ACHIEVEMENT_ID_BONES_1","ACHIEVEMENT_ID_BONES_2", "ACHIEVEMENT_ID_BONES_3" };

    public static string killedMamutBoss = "ACHIEVEMENT_ID_BOSS";
}
