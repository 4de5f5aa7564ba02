/*
 * Three scenarios drive a Player through typed commands and read the results back from the screen
 * text. The first covers the tutorial hints, which appear at given campaign steps and go away once
 * their action is done. The second covers the credits, which scroll while the pointer is free,
 * freeze while it is held, and can jump back to the top. The third covers the effect that a press
 * spawns at the pointer and that expires after a short time. Each test starts from a new Game
 * built by Player.
 */
using Xunit;

/// <summary>
/// The tutorial hints, the credits, the click effect (the week-only banner: in the campaign).
/// </summary>
public class ExtrasTests
{
    [Fact]
    public void TheTutorialHintsShowAtTheirStepsAndGoOnce()
    {
        // Campaign has already created the candidate and stopped at the first transition, so this
        // PlayUntil lands on the first week's hand of cards.
        Player player = Player.Campaign();
        player.PlayUntil("CardName: ");
        // Texts keeps the screen order, so two hints shown together must match the expected array
        // in that exact order.
        Assert.Equal(new[] { "Appuie sur une carte pour la voir en grand", "Attention à ton budget" }, player.Texts("Hint"));
        player.Do("click Plan vélo");
        Assert.Equal(new[] { "Appuie sur Infos pour en savoir plus" }, player.Texts("Hint"));
        player.Do("click BigClose");
        // Closing the enlarged card brings the drag hint back. The budget hint survives every step
        // up to the drag and is expected again on the next week's hand.
        Assert.Equal(new[] { "Glisse une carte dans un emplacement", "Attention à ton budget" }, player.Texts("Hint"));
        player.Drag("Plan vélo", "Emplacement 1");
        Assert.Equal(new[] { "Attention à ton budget" }, player.Texts("Hint"));

        player.PlayUntil("[Answer1] Réagir");
        player.CloseDialogues();
        Assert.Equal(new[] { "Pas convaincu ? Appuie sur Réécrire", "Appuie sur Infos pour comprendre l'actualité" }, player.Texts("Hint"));
        player.Do("click Réécrire");
        player.Do("click Infos");
        player.Do("click PopupClose");
        // Once Réécrire and Infos have each been used, neither reaction hint remains.
        Assert.Empty(player.Texts("Hint"));
        player.PlayUntil("Répondre");
        Assert.Equal(new[] { "Choisis bien ta réponse" }, player.Texts("Hint"));
        player.PlayUntil("DebriefTitle");
        Assert.Empty(player.Texts("Hint"));

        player.PlayUntil("CardName: ");
        Assert.Equal(new[] { "Attention à ton budget" }, player.Texts("Hint"));
    }

    [Fact]
    public void TheCreditsScrollUpWhileTheMouseIsNotHeld()
    {
        Player player = new Player();
        // The 20 seconds pass before the credits open, and the top line is still first after the
        // click. So the scroll does not run ahead of the opening.
        player.Do("wait 20");
        player.Do("click Crédits");
        Assert.Equal("Un jeu de campagne présidentielle", player.Texts("CreditsLine")[0]);
        Assert.DoesNotContain("Merci d'avoir joué !", player.Texts("CreditsLine"));
        player.Do("wait 10");
        var shown = player.Texts("CreditsLine");
        Assert.DoesNotContain("Un jeu de campagne présidentielle", shown);
        Assert.Contains("Merci d'avoir joué !", shown);
        // Holding the pointer on the title freezes the scroll, so after another 10 seconds the
        // visible lines equal the snapshot taken before.
        player.Do("press CreditsTitle");
        player.Do("wait 10");
        Assert.Equal(shown, player.Texts("CreditsLine"));
        player.Do("release");
        player.Do("click Revenir en haut");
        Assert.Equal("Un jeu de campagne présidentielle", player.Texts("CreditsLine")[0]);
        player.Do("click Fermer");
        Assert.Empty(player.Texts("CreditsLine"));
    }

    [Fact]
    public void EachPressShowsTheEffectAtTheMouseForTwoSeconds()
    {
        Player player = new Player();
        player.Do("press Suivant");
        // The expected position is wherever the press on Suivant put the pointer.
        Assert.Equal(new[] { "<effet_clic> at (1260, 760)" }, player.Texts("FX"));
        // The two waits bracket the lifetime: one effect is left after 0.9 seconds and none after
        // 1.1 seconds.
        player.Do("wait 0.9");
        Assert.Single(player.Texts("FX"));
        player.Do("wait 0.2");
        Assert.Empty(player.Texts("FX"));
        // Releasing the pointer spawns no second effect.
        player.Do("release");
        Assert.Empty(player.Texts("FX"));
    }
}
