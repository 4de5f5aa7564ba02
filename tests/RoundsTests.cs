/*
 * Plays whole campaigns through Player to reach each ending of the two rounds. A campaign played
 * on the candidate's axes passes round one and wins round two. One played against them loses round
 * one. One that turns against them only after week 4 passes round one but loses round two. The
 * last test sets vote shares by hand and checks the round-one cutoff and the ranking shown.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// The two rounds, each end of each reached by play, and their rules.
/// </summary>
public class RoundsTests
{
    [Fact]
    public void ACampaignOnTheCandidatesAxesPassesTheFirstRoundAndWinsTheSecond()
    {
        Player player = Player.Campaign();
        player.PlayUntil("[Round1Continue]");
        Assert.Contains("Marie Curie", player.Texts("Rank1Name").Concat(player.Texts("Rank2Name")));
        // Each rank's percent text has its trailing % cut off (for example "32%" gives 32), and
        // the five values must not increase down the ranks.
        int[] percents = Enumerable.Range(1, 5).Select(rank => int.Parse(player.Texts("Rank" + rank + "Percent")[0].TrimEnd('%'))).ToArray();
        Assert.Equal(percents.OrderByDescending(percent => percent), percents);

        player.Do("click Round1Continue");
        // Round two resumes at week 7.
        Assert.Equal("Semaine 7", player.Texts("WeekLabel")[0]);
        // After round one exactly one opponent keeps a nonzero vote. Single fails if none or
        // several do.
        Opponent best = OpponentsManager.Instance.Opponents.Single(opponent => opponent.IntentionVote > 0);
        // The other three opponents' debrief rows show an empty gauge and 0%.
        Assert.Equal(3, Object.FindObjectsOfType<DebriefOpponentManager>().Count(row => row.Jauge.fillAmount == 0 && row.PercentText.text == "0%"));
        Assert.False(player.Shows("DebateLabel"));

        // The debate questions are reached one after another. Each PlayUntil must find its text
        // within its own 400 steps.
        player.PlayUntil("votre adversaire dit que votre programme coûte trop cher");
        Assert.True(player.Shows("DebateLabel: Semaine du grand débat télévisé !"));
        player.PlayUntil("Quelle France voulez-vous dans cinq ans ?");
        player.PlayUntil("Comment créer des emplois ?");
        player.PlayUntil("Votre mot de la fin, Marie Curie ?");
        player.PlayUntil("[Round2Continue]");
        // Round two puts the candidate on the left and the remaining opponent on the right.
        Assert.Equal(new[] { "Marie Curie", best.Name }, new[] { "LeftName", "RightName" }.Select(name => player.Texts(name)[0]));
        Assert.Equal(CharacterData.Instance.IntentionVote + "%", player.Texts("LeftPercent")[0]);
        Assert.True(CharacterData.Instance.IntentionVote > best.IntentionVote);
        player.Do("click Round2Continue");
        Assert.Equal(new[] { "Marie Curie", "Félicitations!" }, new[] { "EndTitle", "EndContent" }.Select(name => player.Texts(name)[0]));
    }

    [Fact]
    public void ACampaignAgainstTheCandidatesAxesLosesTheFirstRound()
    {
        Player player = Player.Campaign();
        player.PlayUntil("[Round1Continue]", false);
        Assert.Equal("Marie Curie", player.Texts("Rank5Name")[0]);
        // GetBestOpponent counts from 1, hence the minus one when indexing the list.
        Opponent best = OpponentsManager.Instance.Opponents[OpponentsManager.Instance.GetBestOpponent() - 1];
        Assert.Equal(best.Name, player.Texts("Rank1Name")[0]);
        player.Do("click Round1Continue");
        Assert.Equal(new[] { best.Name, "Vous Avez Perdu", "<" + best.newspaper.name + ">" },
            new[] { "EndTitle", "EndContent", "EndNewspaper" }.Select(name => player.Texts(name)[0].Split(" at ")[0]));
    }

    [Fact]
    public void ACampaignThatTurnsAgainstItsAxesAfterWeek4LosesTheSecondRound()
    {
        Player player = Player.Campaign();
        // Plays on the axes until the week 5 banner, then against them to the end of round one.
        player.PlayUntil("Semaine 5");
        player.PlayUntil("[Round1Continue]", false);
        Assert.Equal("Marie Curie", player.Texts("Rank1Name")[0]);
        player.Do("click Round1Continue");
        Opponent best = OpponentsManager.Instance.Opponents.Single(opponent => opponent.IntentionVote > 0);
        player.PlayUntil("[Round2Continue]", false);
        Assert.Equal(new[] { best.Name, "Marie Curie" }, new[] { "LeftName", "RightName" }.Select(name => player.Texts(name)[0]));
        player.Do("click Round2Continue");
        Assert.Equal(new[] { best.Name, "Vous Avez Perdu", "<" + best.newspaper.name + ">" },
            new[] { "EndTitle", "EndContent", "EndNewspaper" }.Select(name => player.Texts(name)[0].Split(" at ")[0]));
    }

    [Fact]
    public void OnlyTheFirstTwoPass()
    {
        Game game = new Game();
        CharacterData.Instance.SetName("Marie Curie");
        var opponents = OpponentsManager.Instance.Opponents;
        // The opponents get 30, 12, 25 and 8. A player at 25 ties the third opponent and still
        // counts as first or second, while 24 falls behind.
        float[] votes = { 30, 12, 25, 8 };
        for (int i = 0; i < 4; i++)
            opponents[i].IntentionVote = votes[i];
        FinTour1ManagerUI round1 = Object.FindObjectOfType<FinTour1ManagerUI>();
        CharacterData.Instance.IntentionVote = 25;
        Assert.True(round1.IsPlayerFirstOrSecond());
        CharacterData.Instance.IntentionVote = 24;
        Assert.False(round1.IsPlayerFirstOrSecond());

        // Showing the round-one screen and waiting one second renders the ranking. With the player
        // at 24, the order is 30, 25, 24 for the player, 12 and 8.
        Object.FindObjectOfType<FinTour1Manager>().Show();
        string screen = game.Do("wait 1");
        string[] ranking = { "Gérard Dumont", "Henri Valois", "Marie Curie", "Sophie Marchal", "Claire Benali" };
        // Each name is the text after "RankNName: " up to the end of its line.
        Assert.Equal(ranking, Enumerable.Range(1, 5).Select(rank => screen.Split("Rank" + rank + "Name: ")[1].Split('\n')[0]));
    }
}
