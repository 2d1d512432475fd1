/*
 * Forwards game events to Play Games. Each Increment method advances one achievement by the given
 * number of steps, 1 by default. Each ChangeAmount method sends a counter's value as the score on
 * the matching leaderboard. The string ids must equal those set up for the game in Play Games;
 * nothing here checks them, and the class keeps no state.
 */
using GooglePlayGames;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// Reports achievement progress and the counters' leaderboard scores to Play Games.
    /// </summary>
    public static class Achievements
    {
        public static void IncrementBeginnerHunter() { Increment("beginner_hunter"); }
        public static void IncrementHunter() { Increment("hunter"); }
        public static void IncrementProfessionalHunter() { Increment("professional_hunter"); }
        public static void IncrementRabbitLower() { Increment("rabbit_lover"); }
        public static void IncrementZombieKiller() { Increment("zombie_killer"); }
        public static void IncrementBowman(int steps = 1) { Increment("bowman", steps); }
        public static void IncrementLumberjack(int steps = 1) { Increment("lumberjack", steps); }
        public static void IncrementMiner(int steps = 1) { Increment("miner", steps); }
        public static void UnlockEarnerFire() { Increment("earner_fire"); }

        /// <summary>
        /// The amount is sent as the score value itself, exactly as the caller passes it.
        /// </summary>
        public static void ChangeAmountKilledZombies(int amount) { PlayGamesPlatform.Instance.ReportScore(amount, "killed_zombies"); }
        public static void ChangeAmountDays(int amount) { PlayGamesPlatform.Instance.ReportScore(amount, "days_on_islands"); }
        public static void ChangeAmountMadeSteps(int amount) { PlayGamesPlatform.Instance.ReportScore(amount, "made_steps"); }
        public static void ChangeAmountFelledTrees(int amount) { PlayGamesPlatform.Instance.ReportScore(amount, "felled_trees"); }

        /// <summary>
        /// All achievement methods, unlock included, go through this one incremental call with
        /// their id and step count.
        /// </summary>
        private static void Increment(string id, int steps = 1)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(id, steps);
        }
    }
}
