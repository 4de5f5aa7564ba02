/*
 * Checks, straight on the managers after a new Game, the rules behind the election. An attack on
 * the population moves the vote shares but keeps their total at 100. After the second-round cut
 * only the best opponent gains votes. Name placeholders in texts take the right names.
 */
using System.Linq;
using Example;
using Xunit;

/// <summary>
/// The rules that the game rests on: the election, the rounds and the names in the texts.
/// </summary>
public class RulesTests
{
    /// <summary>
    /// Sums the player's and every opponent's vote. Each test expects 100 to three decimal places.
    /// </summary>
    private static float Total() => CharacterData.Instance.IntentionVote + OpponentsManager.Instance.Opponents.Sum(opponent => opponent.IntentionVote);

    private static AttackPowers Power(PoliticalAxe axe)
    {
        AttackPowers powers = new AttackPowers();
        // Sets a power of 20 on a single axis.
        powers.Powers[(int)axe] = 20;
        return powers;
    }

    [Fact]
    public void ActingOnItsAxesRaisesThePlayerAndActingOffThemLowersHim()
    {
        new Game();
        CharacterData.Instance.PoliticalAxes.AddRange(new[] { PoliticalAxe.Ecology, PoliticalAxe.Social, PoliticalAxe.Education });
        Assert.Equal(0, CharacterData.Instance.IntentionVote);
        Assert.Equal(100, Total(), 3);

        Stats noInfluence = new Stats();
        // With a zeroed Stats, even an attack on the candidate's axis leaves the vote at 0.
        noInfluence.SetToZero();
        PopulationManager.Instance.AttackPopulation(Power(PoliticalAxe.Ecology), noInfluence, 0);
        Assert.Equal(0, CharacterData.Instance.IntentionVote);

        PopulationManager.Instance.AttackPopulation(Power(PoliticalAxe.Ecology), new Stats(), 0);
        int raised = CharacterData.Instance.IntentionVote;
        Assert.True(raised > 0);
        Assert.Equal(100, Total(), 3);

        // An off-axis attack lowers the vote without reaching 0. It must land between 1 and one
        // below the raised value.
        PopulationManager.Instance.AttackPopulation(Power(PoliticalAxe.Economy), new Stats(), 0);
        Assert.InRange(CharacterData.Instance.IntentionVote, 1, raised - 1);
        Assert.Equal(100, Total(), 3);
    }

    [Fact]
    public void OnlyTheBestOpponentStaysInTheRace()
    {
        new Game();
        var opponents = OpponentsManager.Instance.Opponents;
        opponents[2].IntentionVote = 50;
        Assert.Equal(3, OpponentsManager.Instance.GetBestOpponent());

        CharacterData.Instance.PoliticalAxes.Add(PoliticalAxe.Europe);
        // Removal comes before the attack. Afterwards only opponent index 2 and the player gain
        // votes, and the removed opponents stay at exactly 0.
        OpponentsManager.Instance.RemoveOpponentsForSecondTurn();
        PopulationManager.Instance.AttackPopulation(Power(PoliticalAxe.Europe), new Stats(), 0);
        Assert.Equal(new[] { 0f, 0f, 0f }, opponents.Where(opponent => opponent != opponents[2]).Select(opponent => opponent.IntentionVote));
        Assert.InRange(CharacterData.Instance.IntentionVote, 1, 99);
        Assert.Equal(100, Total(), 3);
        // With the flag set, {nom} here takes the remaining opponent's full name in bold.
        Assert.Equal("Valois : <b>Henri Valois</b>", Utilities.InverseCheckNames("Valois : {nom}", true));
    }

    [Fact]
    public void TheNamePlaceholdersTakeThePlayersName()
    {
        new Game();
        CharacterData.Instance.SetName("Marie Curie");
        Assert.Equal("Bonjour Marie Curie !", Utilities.CheckNames("Bonjour {nom} !"));
        // Without the flag the name is inserted plain. With true it is wrapped in <b> tags.
        Assert.Equal("<b>Marie Curie</b> gagne.", Utilities.CheckNames("{nom} gagne.", true));
    }
}
