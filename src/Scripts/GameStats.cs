/*
 * Holds shared run state in static fields that other scripts read and write directly. Reset starts
 * a fresh run after a win or a loss, and ResetRevive continues the current run. Both take level
 * from Main.level and set combo back to 1.
 */
using UnityEngine;

public static class GameStats {
    public static State state;
    public static GameType type;
    public static int spheresToCollectCount;
    public static int spheresCount;
    public static int spheresIn;
    public static Color color;
    public static int challengeIndex;
    public static int challengeToScore;
    public static int spawnCounterTotal;
    /// <summary>
    /// Starts at 9, and Reset recomputes it from type and challengeIndex.
    /// </summary>
    public static int spawnCounterMax = 9;
    public static int spawnCounter;
    public static int spawnDead;
    public static int level;
    public static int score;
    public static int combo;
    public static int diamonds;
    public static int feverCounter;
    public static bool revived;
    public static bool isFinish;
    public static bool ringMissed;
    public static bool isFever;

    /// <summary>
    /// Unlike Reset, this leaves spawnCounter, spawnCounterMax, score, spawnDead, isFever and
    /// isFinish untouched, and it sets revived to true.
    /// </summary>
    public static void ResetRevive() {
        spheresToCollectCount = 0;
        feverCounter = 0;
        revived = true;
        state = State.Ended;
        spheresIn = 0;
        level = Main.level;
        combo = 1;
        diamonds = 0;
    }

    public static void Reset(bool isWin) {
        // A type that matches no branch keeps the previous spawnCounterMax. Challenge limits are
        // offsets of challengeIndex: for example, ChallengeSnakeSize with challengeIndex 14 gives
        // 14 - 11 = 3.
        if (type == GameType.Classic) {
            spawnCounterMax = 9;
        } else if (type == GameType.ChallengeFnish) {
            spawnCounterMax = challengeIndex + 2;
        } else if (type == GameType.ChallengeCollectBalls) {
            spawnCounterMax = challengeIndex - 3;
        } else if (type == GameType.ChallengeDestroyObstacles) {
            spawnCounterMax = challengeIndex - 5;
        } else if (type == GameType.ChallengeSnakeSize) {
            spawnCounterMax = challengeIndex - 11;
        }
        state = State.Ended;
        spheresToCollectCount = 0;
        spawnCounter = 0;
        feverCounter = 0;
        spheresIn = 0;
        // A win carries score into the next run and clears spawnDead, while a loss clears score
        // and keeps spawnDead.
        if (!isWin) {
            score = 0;
        }
        if (isWin) {
            spawnDead = 0;
        }

        level = Main.level;
        combo = 1;
        diamonds = 0;
        revived = false;
        isFever = false;
        isFinish = false;
    }
}
