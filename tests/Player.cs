/*
 * Plays the example Game only through text commands, and reads each result from the screen string
 * that the command returns. Static tables, built once from cards.json and questions.json, map each
 * shown card or answer text to its price and attack powers. PlayUntil picks the next action from
 * the buttons shown on screen. It hands week planning to PlanWeek and answer picking to Choose.
 * Both steer toward or away from the candidate's political axes. Campaign, NameTheCandidate and
 * Create chain commands up to the first week transition.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // One scene at a time, as in Unity

/// <summary>
/// Plays the example's game through its typed commands, as a player would: on the candidate's axes or against them.
/// </summary>
public class Player
{
    /// <summary>
    /// Card names must be unique across all decks, because ToDictionary throws on a duplicate key.
    /// </summary>
    private static readonly Dictionary<string, CardDatas> cards = Data.Load<List<DeckData>>(Data.Read("cards.json").GetProperty("decks"))
        .SelectMany(deck => deck.cardList).ToDictionary(card => card.CardName);
    /// <summary>
    /// Null tree entries are skipped. Answers that share a text keep only the first one found, so
    /// Choose judges a repeated text by that first occurrence's powers.
    /// </summary>
    private static readonly Dictionary<string, Answer> answers = Data.Read("questions.json").EnumerateObject()
        .SelectMany(module => module.Value.GetProperty("fixedNodes").EnumerateArray().Concat(module.Value.GetProperty("randomUniqueNodes").EnumerateArray()))
        .Where(tree => tree.ValueKind != JsonValueKind.Null).SelectMany(tree => Data.Load<TreeNode>(tree).Nodes).SelectMany(node => node.Answers)
        .GroupBy(answer => answer.Text).ToDictionary(group => group.Key, group => group.First());

    /// <summary>
    /// Each Player builds its own Game, and the assembly attribute keeps tests from running two
    /// scenes at once.
    /// </summary>
    public readonly Game Game = new Game();
    public string Screen;

    public Player()
    {
        // The Game's first screen is taken here so that Shows and Texts work before any command.
        Screen = Game.Screen;
    }

    public string Do(string command)
    {
        Screen = Game.Do(command);
        // Any screen that holds the text ": no '" fails the test right away, instead of letting
        // the run carry on.
        Assert.DoesNotContain(": no '", Screen);
        return Screen;
    }

    public bool Shows(string text) => Screen.Contains(text);

    /// <summary>The texts of the screen's lines that begin with a name.</summary>
    public List<string> Texts(string name) => Screen.Split('\n').Where(line => line.StartsWith(name)).Select(line => line.Substring(line.IndexOf(": ") + 2)).ToList();

    public void CloseDialogues()
    {
        // Keeps clicking while a Suivant button is shown. If the dialogue chain never ends, this
        // loop never stops.
        while (Shows("[Next] Suivant"))
            Do("click Suivant");
    }

    /// <summary>A campaign of Marie Curie on Écologie, Social and Éducation, at its first transition.</summary>
    public static Player Campaign()
    {
        Player player = new Player();
        player.Create("Marie Curie", PoliticalAxe.Ecology, PoliticalAxe.Social, PoliticalAxe.Education);
        return player;
    }

    /// <summary>Names a woman candidate, up to the choice of the axes.</summary>
    public void NameTheCandidate(string name)
    {
        CloseDialogues();
        Do("type NameField " + name);
        Do("click Femme");
        Do("click Continuer");
        CloseDialogues();
    }

    public void Create(string name, params PoliticalAxe[] axes)
    {
        NameTheCandidate(name);
        foreach (PoliticalAxe axe in axes)
            Do("click " + PoliticalAxesTools.Trad(axe));
        Do("click Valider");
    }

    /// <summary>Drags a card onto an object of the screen (a slot selects it).</summary>
    public void Drag(string card, string target)
    {
        Do("press " + card);
        Do("move " + target);
        Do("release");
    }

    /// <summary>Plays every step until the screen shows a text.</summary>
    public void PlayUntil(string text, bool onAxes = true)
    {
        // The 400-step bound turns a game that never shows the text into a failed assertion rather
        // than a hang.
        for (int steps = 0; !Shows(text); steps++)
        {
            Assert.True(steps < 400, "never reached " + text);
            // Order matters. Dialogues come first, and cards are placed only while no
            // ValidateCards button exists. On the next step, after the cards are placed, the
            // ValidateCards branch validates them.
            if (Shows("[Next] Suivant"))
                Do("click Suivant");
            else if (Shows("[Hide] Continuer"))
                Do("click Hide");
            else if (Shows("[DebriefContinue]"))
                Do("click DebriefContinue");
            else if (Shows("CardName: ") && !Shows("[ValidateCards]"))
                PlanWeek(onAxes);
            else if (Shows("[ValidateCards]"))
                Do("click ValidateCards");
            else if (Shows("] Réagir"))
                Do("click Réagir");
            else if (Shows("Répondre"))
                Do("click " + Choose(Texts("AnswerText"), onAxes));
            else
                Do("wait 1");
        }
    }

    private void PlanWeek(bool onAxes)
    {
        // The budget is read once and then lowered locally for each card placed, so the chosen
        // cards never cost more than the budget in total.
        int budget = CharacterData.Instance.CurrentBudget, slot = 0;
        // Dearest first. With budget 100 and on-axis prices 60, 50 and 30, the loop takes 60,
        // skips 50 because only 40 is left, then takes 30.
        foreach (CardDatas card in Texts("CardName").Select(name => cards[name]).OrderByDescending(card => card.Price))
        {
            if (OnAxes(card.AtkPowers) == onAxes && slot < 3 && card.Price <= budget)
            {
                // The pre-increment numbers the slots 1, 2 and 3.
                Drag(card.CardName, "Emplacement " + ++slot);
                budget -= card.Price;
            }
        }
        // If no card fitted, a free card goes into slot 1. First throws if the hand has no card
        // priced 0.
        if (slot == 0)
            Drag(Texts("CardName").First(name => cards[name].Price == 0), "Emplacement 1");
    }

    private static string Choose(List<string> shown, bool onAxes)
    {
        // The first choice is an answer with some positive power on the wanted side of the axes.
        // Failing that, it takes an answer whose powers are all zero, and failing that, the first
        // answer shown.
        return shown.FirstOrDefault(text => answers[text].AttackPowers.Powers.Any(power => power > 0) && OnAxes(answers[text].AttackPowers) == onAxes)
            ?? shown.FirstOrDefault(text => answers[text].AttackPowers.Powers.All(power => power == 0)) ?? shown[0];
    }

    private static bool OnAxes(AttackPowers powers)
    {
        // Powers are indexed by the axis enum value. They count as on the axes if any of the
        // candidate's axes has a positive power.
        return CharacterData.Instance.PoliticalAxes.Any(axe => powers.Powers[(int)axe] > 0);
    }
}
