/*
 * Walks through the opening screens. The director's welcome dialogue comes first, next to an info
 * panel that lists the opponents. Continue appears only once both a name and a gender are set. The
 * choice of political axes accepts three at most. An empty name is refused before the campaign
 * calendar opens.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// The start, the candidate, the political axes.
/// </summary>
public class StartTests
{
    [Fact]
    public void TheDirectorWelcomesThePlayerAndTheOpponentsAreKnown()
    {
        Player player = new Player();
        Assert.True(player.Shows("DialogueText: Bonjour et bienvenue !"));
        string[] names = { "Gérard Dumont", "Sophie Marchal", "Henri Valois", "Claire Benali" };
        // The info panel rows and the debrief rows list the opponents in the same order, one row
        // per opponent.
        Assert.Equal(names, player.Texts("InfoName"));
        // Each info row joins its opponent's translated axes with ", ".
        Assert.Equal("Économie, Sécurité", player.Texts("InfoAxes")[0]);
        Assert.Equal(names, UnityEngine.Object.FindObjectsOfType<DebriefOpponentManager>().Select(row => row.Opponent.Name));

        player.Do("click Suivant");
        Assert.True(player.Shows("DialogueText: Mais avant de commencer"));
        player.Do("click Suivant");
        Assert.False(player.Shows("DialogueText"));
    }

    [Fact]
    public void TheCandidateNeedsANameAndAGender()
    {
        Player player = new Player();
        player.CloseDialogues();
        player.Do("type NameField Marie Curie");
        // A name alone does not show Continue; a gender is also needed.
        Assert.False(player.Shows("[Continue]"));
        player.Do("click Femme");
        Assert.True(player.Shows("[Continue] Continuer"));
        // The portrait, both toggles and the tweet icon follow the chosen gender.
        Assert.True(player.Shows("Portrait: <silhouette_femme>") && player.Shows("FemaleToggle: <femme_on>") && player.Shows("MaleToggle: <homme_off>"));
        Assert.True(player.Shows("TweetIcon: <tweet_femme>"));
        player.Do("click Homme");
        Assert.True(player.Shows("Portrait: <silhouette_homme>") && player.Shows("FemaleToggle: <femme_off>") && player.Shows("MaleToggle: <homme_on>"));
        // Typing with no text empties the field, and Continue goes away again.
        player.Do("type NameField");
        Assert.False(player.Shows("[Continue]"));

        player.Do("type NameField Marie Curie");
        player.Do("click Continuer");
        Assert.True(player.Shows("Choisis donc 3 axes pour ta campagne"));
        player.Do("click Suivant");
        Assert.True(player.Shows("Tâche de toujours t’y tenir"));
        player.Do("click Suivant");
        // The player's name is shown split as first name / last name.
        Assert.Equal("Marie / Curie", player.Texts("PlayerName")[0]);
    }

    [Fact]
    public void ThreeAxesAndANameStartTheCampaign()
    {
        Player player = new Player();
        player.NameTheCandidate("Marie Curie");
        // There is one label per PoliticalAxe value, translated and in enum order.
        Assert.Equal(Enum.GetValues<PoliticalAxe>().Select(PoliticalAxesTools.Trad), player.Texts("AxeLabel"));

        player.Do("click Écologie");
        player.Do("click Social");
        Assert.False(player.Shows("[ValidateAxes]"));
        player.Do("click Éducation");
        Assert.True(player.Shows("[ValidateAxes] Valider"));
        // A fourth axis click changes nothing. Three boxes stay ticked, and the list keeps the
        // first three in click order.
        player.Do("click Europe");
        Assert.Equal(3, player.Screen.Split('\n').Count(line => line.StartsWith("[x]")));
        Assert.Equal(new[] { PoliticalAxe.Ecology, PoliticalAxe.Social, PoliticalAxe.Education }, CharacterData.Instance.PoliticalAxes);
        // Unticking one axis removes Valider, and ticking it again brings back three axes.
        player.Do("click Social");
        Assert.False(player.Shows("[ValidateAxes]"));
        player.Do("click Social");

        // An empty name at this point makes Valider open a popup for an invalid name instead of
        // starting the campaign.
        player.Do("type NameField");
        player.Do("click Valider");
        Assert.True(player.Shows("SmallTitle: Nom Invalide"));
        player.Do("click OK");
        player.Do("type NameField Marie Curie");
        player.Do("click Valider");
        Assert.True(player.Shows("CalendarTitle: Calendrier de campagne"));
    }
}
