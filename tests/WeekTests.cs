/*
 * Plays the first weeks step by step. The transition screen comes first, with its cursor and
 * intention gauge. Then come the planning of a week with cards under the budget, and the news
 * reaction with answers that can be rewritten and an opponent who replies. After that come the
 * interview answer tree and the market, where each question brings a new passer-by. The debrief
 * ends the week with newspapers, articles and gauges before the next week begins.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// A week of the campaign, step by step.
/// </summary>
public class WeekTests
{
    [Fact]
    public void TheFirstTransitionTeachesThenEachOneMovesTheCursorAndTheGauge()
    {
        Player player = Player.Campaign();
        // Campaign stops at the first transition, whose teaching dialogue is later checked to be
        // gone.
        Assert.True(player.Shows("Il te reste huit semaines"));
        player.Do("click Suivant");
        Assert.True(player.Shows("Chaque semaine est décomposée en trois étapes"));
        player.Do("click Suivant");
        // The gauge starts at 0%. The cursor text is kept so that its change can be seen once a
        // week has been played.
        Assert.True(player.Shows("[Hide] Continuer") && player.Shows("IntentionGauge: 0%"));
        string cursor = player.Texts("Cursor")[0];

        player.Do("click Hide");
        Assert.True(player.Shows("C’est le moment de planifier ta semaine"));
        // This plays the planning step and stops at the next transition.
        player.PlayUntil("[Hide]");
        Assert.NotEqual(cursor, player.Texts("Cursor")[0]);
        Assert.Equal(CharacterData.Instance.IntentionVote + "%", player.Texts("IntentionText")[0]);
        Assert.True(CharacterData.Instance.IntentionVote > 0);
        Assert.False(player.Shows("Il te reste huit semaines"));
        player.Do("click Hide");
        Assert.True(player.Shows("[Answer1] Réagir"));
    }

    [Fact]
    public void TheWeekIsPlannedWithCardsWithinTheBudget()
    {
        Player player = Player.Campaign();
        player.PlayUntil("CardName: ");
        Assert.Equal(5, player.Texts("CardName").Count);
        // Each visual's text holds a position "(x, y)", and splitting on '(' and ',' takes the x.
        // After sorting, the first two cards are 165 apart.
        float[] x = player.Texts("CardVisual").Select(art => float.Parse(art.Split('(', ',')[1])).OrderBy(position => position).ToArray();
        Assert.Equal(165, x[1] - x[0], 0);

        player.Do("click Plan vélo");
        Assert.Equal(new[] { "Plan vélo", "20K", "Promettre des pistes cyclables dans chaque ville." }, new[] { "BigName", "BigPrice", "BigText" }.Select(name => player.Texts(name)[0]));
        Assert.StartsWith("<icone_ecology>", player.Texts("BigAxe")[0]);
        player.Do("click Infos");
        Assert.Equal("Un programme écologique concret, mais coûteux à présenter.", player.Texts("PopupText")[0]);
        player.Do("click PopupClose");
        player.Do("click BigClose");

        player.Drag("Plan vélo", "Emplacement 1");
        // After one card is placed, the budget line shows the current budget followed by the
        // card's cost in red.
        Assert.Equal("100 000 € <color=#E34871FF>-  20 000 €</color>", player.Texts("BudgetLine")[0]);
        Assert.True(player.Shows("[ValidateCards] Valider"));
        // Dragging the card back onto Budget empties its slot. The hand still holds five cards,
        // and Valider goes away.
        player.Drag("Plan vélo", "Budget");
        Assert.False(player.Shows("[ValidateCards]"));
        Assert.Equal(5, player.Texts("CardName").Count);

        CardDatas debate = Data.Load<System.Collections.Generic.List<DeckData>>(Data.Read("cards.json").GetProperty("decks"))[0].cardList[4];
        // Paying the debate card three times lowers the budget until three cards no longer fit.
        // Valider then shows as disabled, and clicking it only leaves the budget at 25 000 €.
        for (int week = 0; week < 3; week++)
            CharacterData.Instance.PayCard(debate);
        player.Drag("Plan vélo", "Emplacement 1");
        player.Drag("Tractage au marché", "Emplacement 2");
        player.Drag("Débat sur l'Europe", "Emplacement 3");
        Assert.True(player.Shows("[ValidateCards] Valider (disabled)"));
        player.Do("click ValidateCards");
        Assert.True(player.Shows("Budget: 25 000 €"));
        player.Drag("Débat sur l'Europe", "Budget");
        Assert.True(player.Shows("[ValidateCards] Valider\n"));
        player.Do("click ValidateCards");
        // Once the debate card is taken back, validating the other two cards leaves CurrentBudget
        // at 5.
        Assert.Equal(5, CharacterData.Instance.CurrentBudget);
        Assert.True(CharacterData.Instance.IntentionVote > 0);
        Assert.True(player.Shows("CalendarTitle"));
    }

    [Fact]
    public void TheNewsReactionShowsOneAnswerAtATimeAndAnOpponentReacts()
    {
        Player player = Player.Campaign();
        player.PlayUntil("[Answer1] Réagir");
        player.CloseDialogues();
        Assert.Equal("Une usine ferme dans le Nord : 500 emplois menacés. La réaction de Marie Curie ?", player.Texts("Question")[0]);
        Assert.Equal(new[] { "L'État doit sauver ces emplois, coûte que coûte !" }, player.Texts("AnswerText"));
        // Each Réécrire swaps the single answer shown for the next one. Five rewrites after the
        // first answer reach the last expected text.
        player.Do("click Réécrire");
        Assert.Equal(new[] { "Il faut former les salariés aux métiers de demain." }, player.Texts("AnswerText"));
        player.Do("click Infos");
        Assert.Equal("L'usine fabrique des pièces automobiles : c'est le premier employeur de la ville.", player.Texts("PopupText")[0]);
        player.Do("click PopupClose");
        player.Do("click Réécrire");
        player.Do("click Réécrire");
        player.Do("click Réécrire");
        Assert.Equal(new[] { "C'est la loi du marché." }, player.Texts("AnswerText"));

        float influence = CharacterData.Instance.Stats.Influence;
        player.Do("click Réagir");
        // The speaker is whichever opponent's name is shown. The reply depends on whether Economy
        // is one of that opponent's axes.
        Opponent speaker = OpponentsManager.Instance.Opponents.Single(opponent => opponent.Name == player.Texts("Speaker")[0]);
        bool agrees = speaker.Axes.Contains(PoliticalAxe.Economy);
        Assert.Equal(agrees ? "Enfin un peu de réalisme économique." : "Quel mépris pour les ouvriers !", player.Texts("DialogueText")[0]);
        player.Do("click Suivant");
        // The reaction moves questionModuleIndex to 4 and raises influence by exactly 0.05 / 3,
        // checked to four decimal places.
        Assert.Equal(4, GameManager.Instance.questionModuleIndex);
        Assert.Equal(influence + 0.05f / 3, CharacterData.Instance.Stats.Influence, 4);
        Assert.True(player.Shows("CalendarTitle"));

        // A later week's question gives a different first rewrite, so each question has its own
        // answers.
        player.PlayUntil("Canicule record");
        player.CloseDialogues();
        player.Do("click Réécrire");
        Assert.Equal(new[] { "Il faut aider les agriculteurs touchés." }, player.Texts("AnswerText"));
    }

    [Fact]
    public void TheInterviewFollowsItsTreeAndTheMarketMeetsAPasserByEachQuestion()
    {
        Player player = Player.Campaign();
        player.PlayUntil("Répondre");
        player.CloseDialogues();
        Assert.Equal(3, player.Texts("AnswerText").Count);
        // The first answer row is sized 1860 wide.
        Assert.Equal(new Vector2(1860, 265).x, Object.FindObjectOfType<QuestionAnswers>().transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);
        int vote = CharacterData.Instance.IntentionVote;
        // The first interview answer leads to a follow-up question without changing the vote. The
        // second answer raises the vote and opens the debrief.
        player.Do("click Le climat, sans attendre.");
        Assert.Equal("Que dites-vous aux Français qui ont peur ?", player.Texts("Question")[0]);
        Assert.Equal(vote, CharacterData.Instance.IntentionVote);
        player.Do("click Des services publics partout.");
        Assert.True(CharacterData.Instance.IntentionVote > vote);
        Assert.True(player.Shows("DebriefTitle"));

        player.PlayUntil("Te voilà parti sur le marché");
        // Answering a market question swaps stand 1 for stand 2 and brings a different passer-by.
        Assert.True(player.Shows("Stand1: <etal_1>"));
        string passerBy = player.Texts("PasserBy")[0];
        player.CloseDialogues();
        player.Do("click Je bloquerai les loyers.");
        Assert.True(player.Shows("Stand2: <etal_2>") && !player.Shows("Stand1"));
        Assert.NotEqual(passerBy, player.Texts("PasserBy")[0]);
    }

    [Fact]
    public void TheDebriefShowsTheNewspapersTheGaugesThenTheNewWeek()
    {
        Player player = Player.Campaign();
        player.PlayUntil("[DebriefContinue]");
        Assert.True(player.Shows("Regarde, les journaux parlent de toi !"));
        player.CloseDialogues();
        // Three newspaper titles are shown, and each one holds the candidate's name.
        Assert.Equal(3, player.Texts("Newspaper").Count);
        Assert.All(player.Texts("Newspaper"), title => Assert.Contains("Marie Curie", title));
        Assert.Equal(new[] { "Marie Curie veut sauver l'usine" }, player.Texts("Newspaper2"));
        Assert.Equal(CharacterData.Instance.IntentionVote + "%", player.Texts("DebriefPlayerPercent")[0]);
        // Opponent percents are rounded to whole numbers, so a vote of 23.6 shows as "24%".
        Assert.Equal(OpponentsManager.Instance.Opponents.Select(opponent => opponent.IntentionVote.ToString("0") + "%"), player.Texts("OpponentPercent"));

        // Each DebriefContinue adds one article, up to three. The fourth click opens week 2.
        for (int articles = 1; articles <= 3; articles++)
        {
            player.Do("click DebriefContinue");
            Assert.Equal(articles, player.Texts("ArticleText").Count);
        }
        Assert.Contains("<b>Marie Curie</b>", player.Texts("ArticleText2")[0]);
        player.Do("click DebriefContinue");
        Assert.Equal("Semaine 2", player.Texts("WeekLabel")[0]);
    }
}
