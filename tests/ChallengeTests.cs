/*
 * Plays challenge mode through the menu and checks each challenge's goal text, its platform count,
 * and how its score rises to the goal. A won challenge is recorded in Main.challengesWon by its
 * zero-based index and stays won over a restart. A failed one returns to the list without the end
 * screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    [Fact]
    public void TheListShowsSixteenChallengesAndAChosenOnesGoal()
    {
        Game.Start();
        Assert.Contains("open challenges", Game.Run("click Menu Challenges"));
        Assert.Equal(Enumerable.Range(1, 16).Select(i => i.ToString()), Enumerable.Range(1, 16).Select(i => Game.Text("Challenge" + i + "Title")));

        Assert.Contains("popup", Game.Run("click Challenges Set Challenge6"));
        Assert.Equal("challenge 6", Game.Text("PopupTitle"));
        Assert.Equal("collect 16 balls", Game.Text("PopupDescription"));
        Assert.DoesNotContain("popup", Game.Run("click Challenges HidePopup"));
    }

    [Fact]
    public void EachChallengeScoresByItsRuleAndIsWonAtItsGoal()
    {
        Game.Start();
        Game.Run("click Menu Challenges", "click Challenges Set Challenge1", "click Challenges Play");
        // Challenge 1 counts holes: the score starts at 0 of 2, and each passed platform adds one.
        Assert.Equal("0 / 2", Game.Text("Score"));
        Assert.Contains("platform 1/2", Game.Status());
        Game.PassPlatform();
        Assert.Equal("1 / 2", Game.Text("Score"));
        Game.Run("frames 100");
        Game.PassPlatform();
        Assert.Equal("Complete", Game.Text("ChallengeLabel"));
        Assert.Contains("open challenges", Game.Run("frames 130"));
        Assert.Equal(new[] { 0 }, Main.challengesWon);

        Game.Run("click Challenges Set Challenge5", "click Challenges Play", "frames 10");
        // Challenge 5 needs 8 balls, so eight pickups on its single platform complete it.
        for (int i = 1; i <= 8; i++) Game.Run("contact 0 Ball" + i);
        Assert.Equal("Complete", Game.Text("ChallengeLabel"));

        Game.Run("frames 130", "click Challenges Set Challenge13", "click Challenges Play", "frames 10", "contact 0 Booster");
        // Challenge 13 scores the snake's length: the booster takes it to 6 of the 10 balls, and
        // four pickups reach 10.
        Assert.Equal("6 / 10", Game.Text("Score"));
        for (int i = 1; i <= 4; i++) Game.Run("contact 0 Ball" + i);
        Assert.Equal("Complete", Game.Text("ChallengeLabel"));

        Game.Run("frames 130", "click Challenges Set Challenge9", "click Challenges Play", "frames 1");
        Game.PassPlatform();
        Game.Run("frames 60");
        // Challenge 9 counts destroyed obstacles: four on the second platform give 4 of 5, and a
        // fifth on the next platform completes it.
        for (int i = 1; i <= 4; i++) Game.Run("contact 0 Obstacle" + i);
        Assert.Equal("4 / 5", Game.Text("Score"));
        Game.Run("frames 60");
        Game.PassPlatform();
        Game.Run("frames 60", "contact 0 Obstacle1");
        Assert.Equal("Complete", Game.Text("ChallengeLabel"));
        Assert.Contains("open challenges", Game.Run("frames 200"));
        // challengesWon lists the indices in the order the challenges were won: challenges 1, 5,
        // 13 and 9 give 0, 4, 12 and 8.
        Assert.Equal(new[] { 0, 4, 12, 8 }, Main.challengesWon);
        Assert.Equal(Game.Find<ChallengesButton>("Challenge9").colorDone.ToString(), Game.Find<UnityEngine.UI.Image>("Challenge9").color.ToString());
    }

    [Fact]
    public void AFailedChallengeGoesBackToTheListAndBackLeadsToAClassicGame()
    {
        Game.Start();
        Game.Run("click Menu Challenges", "click Challenges Set Challenge4", "click Challenges Play", "frames 30", "contact 0 Gap");
        Assert.Contains("[state Ended", Game.Run("frames 20"));
        Assert.Equal("Failed", Game.Text("ChallengeLabel"));
        // A failed challenge shows no EndGame screen. The list and the popup come back after 120
        // frames, and nothing is added to challengesWon.
        Assert.False(Engine.Find("EndGame").activeSelf);
        Assert.Contains("open challenges,popup", Game.Run("frames 120"));
        Assert.Empty(Main.challengesWon);

        // Back from the list leaves challenge mode for a fresh classic game at level 1, whose loss
        // does show EndGame.
        Assert.Contains("[state Initial | mode Classic | level 1 | score 0 | snake 1 | in 0 | platform 1/9 | fever off | boss - | open menu", Game.Run("click Challenges Back"));
        Assert.Equal("1", Game.Text("LevelFrom"));
        Game.Run("click UI Play", "touch 540", "frames 30", "contact 0 Gap", "frames 30");
        Assert.True(Engine.Find("EndGame").activeSelf);
        Assert.False(Engine.Find("Challenges").activeSelf);
    }

    [Fact]
    public void WonChallengesStayWonAfterARestart()
    {
        Game.Start();
        Game.Run("click Menu Challenges", "click Challenges Set Challenge5", "click Challenges Play", "frames 10");
        for (int i = 1; i <= 8; i++) Game.Run("contact 0 Ball" + i);
        // Restart reuses the PlayerPrefs file created by Start, so the win is read back:
        // Challenge5 turns green while Challenge6 stays white.
        Game.Restart();
        Game.Run("click Menu Challenges");
        Assert.Equal(new Color(0.3f, 0.9f, 0.4f).ToString(), Game.Find<UnityEngine.UI.Image>("Challenge5").color.ToString());
        Assert.Equal(Color.white.ToString(), Game.Find<UnityEngine.UI.Image>("Challenge6").color.ToString());
    }

    [Fact]
    public void EachChallengeHasItsGoalAndPlatformCount()
    {
        Game.Start();
        string[] goals = { "go through 2 holes", "go through 5 holes", "collect 8 balls", "collect 32 balls", "destroy 5 obstacles", "destroy 20 obstacles", "get a snake of 10 balls", "get a snake of 25 balls" };
        int[] challenges = { 1, 4, 5, 8, 9, 12, 13, 16 }, platforms = { 2, 5, 1, 4, 3, 6, 1, 4 };
        Game.Run("click Menu Challenges");
        for (int i = 0; i < challenges.Length; i++)
        {
            Game.Run("click Challenges Set Challenge" + challenges[i]);
            Assert.Equal(goals[i], Game.Text("PopupDescription"));
            // The status after Play shows each challenge's platform count, and BackToChallenge
            // returns to the list for the next challenge.
            Assert.Contains("platform 1/" + platforms[i], Game.Run("click Challenges Play"));
            Game.Run("click UI BackToChallenge");
        }
    }
}
