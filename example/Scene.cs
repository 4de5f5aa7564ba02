/*
 * Builds the game's single scene in code and returns to Game the one map of fields that can be
 * typed into. Build runs from top to bottom, and its order matters: a component must exist before
 * another component's setting or a button's listener can refer to it. For that reason some
 * components are added late, such as CharacterCreationManagerUI and CardGameManagerUI, and some
 * listeners are attached afterwards, such as the calendar's Hide button. Small helpers create
 * positioned nodes, labels, pictures, buttons, templates under an inactive Prefabs node, animated
 * transition panels, and state objects whose panel is always child 0. Data reads the JSON files
 * and fills fields from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using State = GameManager.GameState;

namespace Example
{
    /// <summary>
    /// Unity's part: the one scene of the game as its scene file would hold it (objects, components,
    /// serialized fields, buttons' listeners, animation events), built in code, and its data loaded.
    /// </summary>
    public static class Scene
    {
        public const string NamePlaceholder = "Écris ton nom";

        /// <summary>Builds the scene; returns the text fields that can be typed into.</summary>
        public static Dictionary<GameObject, Action<string>> Build()
        {
            // Game's "type" command looks up fields here by object. Only the name field is ever
            // added, so it is the only field that can be typed into.
            var inputs = new Dictionary<GameObject, Action<string>>();
            // Read once and used twice: its "decks" property feeds the card spawner and its
            // "masterDeck" property feeds the debrief.
            JsonElement cards = Data.Read("cards.json");
            GameObject prefabs = Node("Prefabs", null);
            // The holder is deactivated, so every template built under it through Prefab is
            // inactive in the hierarchy. These templates are only handed to spawners and managers
            // as the objects they copy.
            prefabs.SetActive(false);

            // The managers are roots with no parent, outside the canvas, so none of the layout
            // offsets below apply to them.
            GameObject managers = Node("Managers", null);
            Node("GameManager", managers).AddComponent<GameManager>();
            Node("CharacterData", managers).AddComponent<CharacterData>()
                .With("icons", Art("tweet_homme", "tweet_femme")).With("newsPaperIcons", Art("journal_candidat", "journal_candidate"));
            Node("PopulationManager", managers).AddComponent<PopulationManager>();
            Node("OpponentsManager", managers).AddComponent<OpponentsManager>().With("opponents", Data.Load<List<Opponent>>(Data.Read("opponents.json")));
            // Each icon name is "icone_" plus the lowercased axis name; an axis named Foo would
            // give "icone_foo". The array follows the order Enum.GetNames returns, which is sorted
            // by the axes' underlying values.
            Node("RessourcesManager", managers).AddComponent<RessourcesManager>()
                .With("politicalAxesIcons", Art(Enum.GetNames(typeof(PoliticalAxe)).Select(axe => "icone_" + axe.ToLower()).ToArray()))
                .With("characterAxeIcon", Art("icone_candidat")[0]);

            // The canvas sits at (960, 540) with a size of 1920×1080, and every offset below is
            // relative to its parent. For example, the credits button at (850, −500) lands near
            // the canvas's lower right.
            GameObject canvas = Node("Canvas", null, 960, 540, 1920, 1080);

            // Character creation
            GameObject creation = StateObject("CharacterCreation", canvas, State.CharacterCreation, State.CardGame);
            // Child 0 is the panel, because StateObject creates the panel node before anything
            // else is parented to the state object.
            GameObject creationPanel = creation.transform.GetChild(0).gameObject;
            CharacterCreationManager creationManager = creation.AddComponent<CharacterCreationManager>();
            Label("CreationTitle", creationPanel, "Ton candidat", 0, 450);
            Text nameField = Label("NameField", creationPanel, NamePlaceholder, 0, 350);
            // An empty text puts the placeholder back on screen, but ChangeName still receives the
            // empty string rather than the placeholder.
            inputs[nameField.gameObject] = text =>
            {
                nameField.text = text == string.Empty ? NamePlaceholder : text;
                creationManager.ChangeName(text);
            };
            GameObject genderName = Node("GenderName", creationPanel);
            // The two buttons pass gender codes 0 and 1 to ChangeGender. The matching toggle
            // images and silhouettes are handed to CharacterCreationManagerUI further down.
            Button("Man", genderName, "Homme", () => creationManager.ChangeGender(0), -200, 200);
            Button("Woman", genderName, "Femme", () => creationManager.ChangeGender(1), 200, 200);
            Image maleToggle = Picture("MaleToggle", genderName, "homme_off", -200, 120);
            Image femaleToggle = Picture("FemaleToggle", genderName, "femme_off", 200, 120);
            Image portrait = Picture("Portrait", genderName, "silhouette", 0, -50);
            Image tweetIcon = Picture("TweetIcon", genderName, null, 300, -50);
            GameObject validateCharacter = Button("Continue", genderName, "Continuer", creationManager.ValidateCharacter, 0, -300);
            // The button starts hidden. The same object is later handed to
            // CharacterCreationManagerUI as validateButton.
            validateCharacter.SetActive(false);
            GameObject axesRoot = Node("Axes", creationPanel);
            Text playerField = Label("PlayerName", axesRoot, "", -600, 200);
            GameObject axesList = Node("AxesList", axesRoot, 0, 100);
            GameObject validateAxes = Button("ValidateAxes", axesRoot, "Valider", creationManager.ValidateCharacterAxes, 0, -300);
            // The toggle template has a Toggle but no Button. Game's click therefore flips its
            // isOn directly instead of invoking a listener.
            axesList.AddComponent<PoliticalAxesChoice>().With("maxAxes", 3).With("axeToggle", Prefab(prefabs, "AxeToggle", toggle =>
            {
                toggle.AddComponent<Toggle>();
                Label("AxeLabel", toggle, "");
            }));
            axesList.AddComponent<PoliticalAxesChoiceUI>().With("validationParent", validateAxes);
            axesList.AddComponent<GridLayoutGroup>().cellSize = new Vector2(250, 60);
            // The axes step starts hidden. CharacterCreationManagerUI receives this root as
            // axesRoot, next to genderNameRoot.
            axesRoot.SetActive(false);

            // The opponents' info panel
            GameObject volet = Node("VoletInfos", canvas, 800, 0);
            Label("VoletTitle", volet, "Tes adversaires", 0, 300);
            // The rows of opponents go under VoletRows, and the OpponentInfo template supplies the
            // shape of each row with its name and axes labels.
            volet.AddComponent<VoletInfosManager>().With("opponentSpawnParent", Node("VoletRows", volet).transform)
                .With("opponentInfosUI", Prefab(prefabs, "OpponentInfo", row => row.AddComponent<VoletInfosOpponentManagerUI>()
                    .With("nameField", Label("InfoName", row, "")).With("axesField", Label("InfoAxes", row, ""))));
            creationManager.With("voletInfosManagerUI", volet.AddComponent<VoletInfosManagerUI>());

            // Card game
            GameObject cardGame = StateObject("CardGame", canvas, State.CardGame, State.Reaction);
            GameObject cardPanel = cardGame.transform.GetChild(0).gameObject;
            Text candidateName = Label("CandidateName", cardPanel, "", -400, 480);
            Image playerGauge = Picture("PlayerGauge", cardPanel, null, 0, 480, true);
            Text budget = Label("Budget", cardPanel, "", 500, 480);
            // This component is added only now because playerfield2 is the card panel's
            // CandidateName label, which exists only from the line above. The off sprites are
            // taken back from the two toggle images that Picture just created.
            creation.AddComponent<CharacterCreationManagerUI>().With("genderNameRoot", genderName).With("axesRoot", axesRoot)
                .With("maleToggle", maleToggle).With("femaleToggle", femaleToggle)
                .With("maleOn", Art("homme_on")[0]).With("maleOff", maleToggle.sprite).With("femaleOn", Art("femme_on")[0]).With("femaleOff", femaleToggle.sprite)
                .With("validateButton", validateCharacter).With("maleShadow", Art("silhouette_homme")[0]).With("femaleShadow", Art("silhouette_femme")[0])
                .With("genderImage", portrait).With("tweetReactionIcon", tweetIcon).With("playerfield", playerField).With("playerfield2", candidateName);

            // The small card and the big card share these three colours. Both also get a "buttons"
            // array of three empty sprite slots.
            Color[] colors = { new Color(0.2f, 0.4f, 0.9f), new Color(0.2f, 0.7f, 0.3f), new Color(0.9f, 0.3f, 0.4f) };
            // Category names are lowercased and prefixed: "carte_" for the card in hand and
            // "grande_carte_" for the big card. Both arrays follow the enum's name order.
            string[] categories = Enum.GetNames(typeof(CardCategory)).Select(category => category.ToLower()).ToArray();
            GameObject cardVisual = Prefab(prefabs, "CardVisual", visual =>
            {
                // The template's own Image becomes backgroundField, so the category background
                // fills the whole card object.
                visual.AddComponent<CardUI>().With("nameField", Label("CardName", visual, "", 0, 100)).With("priceField", Label("CardPrice", visual, "", 70, 120))
                    .With("imageField", Picture("CardArt", visual, null, 0, 40)).With("backgroundField", visual.AddComponent<Image>())
                    .With("buttonField", Picture("CardButton", visual, null, 0, -120)).With("maxAxeImage", Picture("CardAxe", visual, null, -70, 120))
                    .With("firstReadingField", Label("CardText", visual, "", 0, -40))
                    .With("backgrounds", Art(categories.Select(category => "carte_" + category).ToArray())).With("buttons", new Sprite[3]).With("colors", colors);
            });
            // A hand 880 wide fits four 200-wide cells with 20 spacing, since 4×200 + 3×20 = 860.
            // A fifth card would need 1080.
            GameObject hand = Node("Hand", cardPanel, 0, -380, 880, 300);
            hand.AddComponent<CardSpawner>().With("card", Prefab(prefabs, "Card", card =>
            {
                card.AddComponent<Card>().With("cardVisual", cardVisual).With("lerpSpeed", 0.3f);
                card.AddComponent<DragableAndDropable>();
            })).With("cardsSpawnsDelay", 0.2f).With("cardsDatas", Data.Load<List<DeckData>>(cards.GetProperty("decks")));
            GridLayoutGroup handLayout = hand.AddComponent<GridLayoutGroup>();
            handLayout.cellSize = new Vector2(200, 280);
            handLayout.spacing = new Vector2(20, 0);
            hand.AddComponent<HandManagerUI>();

            GameObject selection = Node("Selection", cardPanel);
            RectTransform[] slots = new RectTransform[3];
            for (int i = 0; i < 3; i++)
            {
                // The three slots sit at x = −300, 0 and 300, at y = 60. Each is 220×300, so one
                // 200×280 cell of its grid fits inside with a margin.
                slots[i] = (RectTransform)Node("Slot" + (i + 1), selection, 300 * i - 300, 60, 220, 300).transform;
                slots[i].gameObject.AddComponent<CardSelectedSlot>();
                slots[i].gameObject.AddComponent<Text>().text = "Emplacement " + (i + 1);
                slots[i].gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(200, 280);
            }
            // The manager must exist before the selection's Valider button is built, because that
            // button's listener is cardGameManager.ValidateCards.
            CardGameManager cardGameManager = cardGame.AddComponent<CardGameManager>();
            selection.AddComponent<SelectionManager>();
            selection.AddComponent<SelectionManagerUI>().With("budgetField", Label("BudgetLine", selection, "", 0, 250))
                .With("validationButton", Button("ValidateCards", selection, "Valider", cardGameManager.ValidateCards, 600, -170).GetComponent<Button>());
            Node("HandManager", cardPanel).AddComponent<HandManager>().With("selectionParent", Node("Dragging", cardPanel).transform)
                .With("handLayoutGroup", handLayout).With("selectedSlots", slots);
            GameObject visuals = Node("CardVisuals", cardPanel);
            // New card visuals start from the Deck node at (850, −380), to the right of the hand.
            visuals.AddComponent<CardVisualManager>().With("spawnPosition", Node("Deck", cardPanel, 850, -380).transform);

            GameObject bigCard = Node("BigCard", cardPanel);
            GameObject bigView = Node("BigCardView", bigCard, 0, 60, 400, 560);
            BigCardManager bigCardManager = bigCard.AddComponent<BigCardManager>();
            // The Infos button is built with a null action, which Button replaces with an empty
            // one. The manager receives the Button component itself.
            bigCardManager.With("backgroundField", bigView.AddComponent<Image>()).With("nameField", Label("BigName", bigView, "", 0, 220))
                .With("priceField", Label("BigPrice", bigView, "", 150, 250)).With("imageField", Picture("BigArt", bigView, null, 0, 100))
                .With("buttonImage", Picture("BigButton", bigView, null, 0, -250)).With("firstReadingField", Label("BigText", bigView, "", 0, -50))
                .With("axeIcon", Picture("BigAxe", bigView, null, -150, 250))
                .With("infoButton", Button("BigInfo", bigView, "Infos", null, -150, -200).GetComponent<Button>())
                .With("backgrounds", Art(categories.Select(category => "grande_carte_" + category).ToArray())).With("buttons", new Sprite[3]).With("colors", colors);
            Button("BigClose", bigView, "Fermer", bigCardManager.CloseBigCard, 150, -200);

            GameObject infoPanel = Node("InfoPanel", cardPanel, 0, 330);
            // The panel is shown and hidden through its own Canvas's enabled flag, not through
            // SetActive. It starts disabled, and its OK button only disables it again.
            Canvas infoCanvas = infoPanel.AddComponent<Canvas>();
            infoCanvas.enabled = false;
            Label("InfoText", infoPanel, "Glisse jusqu'à 3 actions dans les emplacements, dans la limite de ton budget, puis valide.");
            Button("InfoClose", infoPanel, "OK", () => infoCanvas.enabled = false, 500, 0);
            cardGameManager.With("infoPanelCanvas", infoCanvas);

            // News reaction, interview, market, debate
            JsonElement questions = Data.Read("questions.json");
            // Reaction lists exactly eight next states, so StateObject keeps them as given:
            // Interview and Market alternate, and the eighth leads to Debate.
            QuestionsModule reaction = Module("Reaction", canvas, questions, State.Reaction, 5,
                State.Interview, State.Market, State.Interview, State.Market, State.Interview, State.Market, State.Interview, State.Debate);
            // The rewrite manager sits on the Answers node. Its child 0 is ScrollArea and its
            // child 1 is AnswerList, because Module creates them in that order.
            NewsReactionAnswersManager rewrite = reaction.GetComponentInChildren<QuestionAnswers>().gameObject.AddComponent<NewsReactionAnswersManager>();
            Button("Rewrite", reaction.transform.GetChild(0).gameObject, "Réécrire", rewrite.ShowNextAnswer, 0, -300);
            foreach (Transform answer in rewrite.transform.GetChild(1).GetChildren())
            {
                // ResetAnswers is added after the AcceptAnswer listener that Module attached, so a
                // click on an answer runs both in that order.
                answer.GetComponent<Button>().onClick.AddListener(rewrite.ResetAnswers);
                answer.gameObject.AddComponent<CanvasGroup>();
            }
            // Interview, Market and Debate each get three answer buttons and return to CardGame,
            // while Reaction gets five.
            Module("Interview", canvas, questions, State.Interview, 3, State.CardGame);
            QuestionsModule market = Module("Market", canvas, questions, State.Market, 3, State.CardGame);
            GameObject marketPanel = market.transform.GetChild(0).gameObject;
            // Enumerable.Range(1, 6) gives stands 1 to 6. All six are stacked at (−500, 0) on the
            // market panel and start hidden.
            market.With("isMarket", true).With("meshes", Enumerable.Range(1, 6).Select(i =>
            {
                GameObject mesh = Node("Mesh" + i, marketPanel, -500, 0);
                Picture("Stand" + i, mesh, "etal_" + i);
                mesh.SetActive(false);
                return mesh;
            }).ToArray());
            // GetComponentInChildren finds the QuestionText that Module put on the Question label.
            // The market flag is set on that label as well as on the module.
            GameObject questionText = market.GetComponentInChildren<QuestionText>().With("isMarket", true).gameObject;
            Data.Fill(questionText.AddComponent<RandomDatasUI>().With("passerByField", Label("PasserBy", marketPanel, "", -500, 200)), Data.Read("passersby.json"));
            Module("Debate", canvas, questions, State.Debate, 3, State.CardGame);

            // Always shown: the credits, their button, the debate's banner
            GameObject credits = Node("Credits", canvas);
            Button("OpenCredits", canvas, "Crédits", () => credits.SetActive(true), 850, -500);
            Label("CreditsTitle", credits, "Crédits", 0, 200);
            GameObject creditsView = Node("CreditsView", credits, 0, 0, 600, 200);
            creditsView.AddComponent<ScrollRect>();
            GameObject content = Node("Content", Node("Viewport", creditsView));
            // Scrolling speed is 10.
            content.AddComponent<CreditsAutoScroll>().creditsSpeed = 10;
            string[] lines = { "Un jeu de campagne présidentielle", "Conception : l'équipe du jeu", "Programmation : l'équipe du jeu",
                "Graphismes : l'équipe du jeu", "Textes : l'équipe du jeu", "Personnages et partis fictifs", "Merci d'avoir joué !" };
            // The seven lines fall 40 apart from y = 60, so the last one sits at 60 − 40×6 = −180.
            for (int i = 0; i < lines.Length; i++)
                Label("CreditsLine" + (i + 1), content, lines[i], 0, 60 - 40 * i);
            Button("CreditsTop", credits, "Revenir en haut", content.GetComponent<CreditsAutoScroll>().ResetMe, -150, -200);
            Button("CreditsClose", credits, "Fermer", () => credits.SetActive(false), 150, -200);
            // Credits are built active so their children can be set up, then hidden; only
            // OpenCredits shows them again.
            credits.SetActive(false);
            GameObject debateBanner = Node("DebateBanner", canvas, 0, 400);
            // Turn 8 is added to the banner's list of turns in which it is active.
            debateBanner.AddComponent<ActivateOnlyDuringTurn>().turnActive.Add(8);
            Label("DebateLabel", debateBanner, "Semaine du grand débat télévisé !");

            // Transitions
            GameObject transitions = Node("Transitions", canvas);
            GameObject raycastBlocker = Node("RaycastBlocker", transitions, 0, 0, 1920, 1080);
            // The blocker is a full-screen image with zero alpha: it covers the screen without
            // showing anything. It starts hidden and is handed to TransitionManagerUI.
            raycastBlocker.AddComponent<Image>().color = new Color(0, 0, 0, 0);
            raycastBlocker.SetActive(false);

            GameObject simple = Node("SimpleTransition", transitions);
            GameObject calendar = Panel("Calendar", simple);
            Label("CalendarTitle", calendar, "Calendrier de campagne", 0, 300);
            // Twenty-four steps are spaced 60 apart from x = −690 (i = 0) to x = 690 (i = 23). The
            // dots sit 40 below them.
            Image[] steps = Enumerable.Range(0, 24).Select(i => Picture("Step" + i, calendar, null, 60 * i - 690, 0)).ToArray();
            Image[] dots = Enumerable.Range(0, 24).Select(i => Picture("Dot" + i, calendar, null, 60 * i - 690, -40)).ToArray();
            for (int i = 0; i < 24; i++)
                steps[i].color = new Color(1, 1 - i / 24f, 0.2f);
            for (int w = 1; w <= 8; w++)
                Label("Week" + w, calendar, "S" + w, 180 * w - 750, 60);
            Animator weekAnimator = Node("NewWeek", calendar, 0, 200).AddComponent<Animator>();
            weekAnimator.showParameter = "show";
            // CardGameManagerUI is added only now, because its weekText is the label under the
            // calendar's NewWeek animator.
            cardGame.AddComponent<CardGameManagerUI>().With("weekText", Label("WeekLabel", weekAnimator.gameObject, "Semaine 1"))
                .With("playerJauge", playerGauge).With("budgetField", budget);
            // The button is built with a null action and starts hidden. Its real listener is
            // attached below, once SimpleTransitionManager exists.
            GameObject hide = Button("Hide", calendar, "Continuer", null, 0, -400);
            hide.SetActive(false);
            simple.AddComponent<SimpleTransitionManagerUI>().With("transitionDuration", 1f).With("cursor", Picture("Cursor", calendar, "curseur"))
                .With("cursorsPos", steps).With("dots", dots).With("intentionVoteImage", Picture("IntentionGauge", calendar, null, 0, -200, true))
                .With("intentionVoteText", Label("IntentionText", calendar, "", 0, -250)).With("hideButton", hide).With("weekAnimator", weekAnimator);
            SimpleTransitionManager simpleManager = simple.AddComponent<SimpleTransitionManager>();
            hide.GetComponent<Button>().onClick.AddListener(simpleManager.Hide);

            GameObject endScreen = Node("EndScreen", canvas);
            // The end screen is a direct child of the canvas. Its animator and LooseManager are
            // shared by both rounds' result screens.
            Animator loseAnimator = endScreen.AddComponent<Animator>();
            loseAnimator.showParameter = "ShowLose";
            Background(endScreen);
            LooseManager looseManager = endScreen.AddComponent<LooseManager>().With("title", Label("EndTitle", endScreen, "", 0, 300))
                .With("content", Label("EndContent", endScreen, "", 0, 200)).With("newsPaperImage", Picture("EndNewspaper", endScreen, null, 0, -100));

            GameObject debrief = Node("Debrief", transitions);
            GameObject debriefPanel = Panel("DebriefPanel", debrief);
            // The debrief's manager is added before its panel's Continue button so the button can
            // take debriefManager.Continue as its listener.
            DebriefManager debriefManager = debrief.AddComponent<DebriefManager>().With("simpleTransition", simpleManager);
            Label("DebriefTitle", debriefPanel, "Bilan de la semaine", 0, 480);
            Text[] titles = new Text[3], articles = new Text[3];
            Animator[] actus = new Animator[3];
            for (int i = 0; i < 3; i++)
            {
                // The three newspaper columns sit at x = −500, 0 and 500. Each has a title and an
                // article whose text lives under its own animator.
                titles[i] = Label("Newspaper" + (i + 1), debriefPanel, "", 500 * i - 500, 250);
                GameObject actu = Node("Article" + (i + 1), debriefPanel, 500 * i - 500, 100);
                actus[i] = actu.AddComponent<Animator>();
                actus[i].showParameter = "show";
                articles[i] = Label("ArticleText" + (i + 1), actu, "");
            }
            GameObject debriefContinue = Button("DebriefContinue", debriefPanel, "Continuer", debriefManager.Continue, 0, -450);
            debrief.AddComponent<DebriefManagerUI>().With("rectionsDatas", Data.Load<List<ReactionNewspaperData>>(Data.Read("newspapers.json")))
                .With("transitionDuration", 0.5f).With("playerNameField", Label("DebriefPlayer", debriefPanel, "", -600, -50))
                .With("playerJauge", Picture("DebriefPlayerGauge", debriefPanel, null, -300, -50, true))
                .With("playerPercent", Label("DebriefPlayerPercent", debriefPanel, "0%", -100, -50))
                .With("opponentParent", Node("DebriefOpponents", debriefPanel, 0, -250).transform)
                .With("opponentObject", Prefab(prefabs, "OpponentRow", row => row.AddComponent<DebriefOpponentManager>()
                    .With("nameField", Label("OpponentName", row, "", -600)).With("jauge", Picture("OpponentGauge", row, null, -300, 0, true))
                    .With("percentText", Label("OpponentPercent", row, "", -100))))
                .With("actuAnimators", actus).With("newsPaperTitles", titles).With("newsPaperArticles", articles)
                .With("continueButton", debriefContinue).With("masterDeck", Data.Load<DeckData>(cards.GetProperty("masterDeck")));

            GameObject tour1 = Node("FinTour1", transitions);
            GameObject round1Panel = Panel("Round1Panel", tour1);
            FinTour1Manager tour1Manager = tour1.AddComponent<FinTour1Manager>().With("simpleTransition", simpleManager);
            Label("Round1Title", round1Panel, "Résultats du premier tour", 0, 400);
            // The five rank containers go down from y = 200 to y = −200, at y = 300 − 100i for i =
            // 1 to 5.
            tour1.AddComponent<FinTour1ManagerUI>().With("containers", Enumerable.Range(1, 5).Select(i => Candidate("Rank" + i, round1Panel, 0, 300 - 100 * i)).ToArray())
                .With("continueButton", Button("Round1Continue", round1Panel, "Continuer", tour1Manager.Continue, 0, -400))
                .With("loseAnimator", loseAnimator).With("looseManager", looseManager);

            GameObject tour2 = Node("FinTour2", transitions);
            GameObject round2Panel = Panel("Round2Panel", tour2);
            tour2.AddComponent<FinTour2Manager>();
            Label("Round2Title", round2Panel, "Résultats du second tour", 0, 400);
            // The two finalists face each other at x = ±400. Each gets a CanvasGroup, which
            // FinTour2ManagerUI finds on the containers it is given.
            FinTour1CandidatContainer left = Candidate("Left", round2Panel, -400, 0), right = Candidate("Right", round2Panel, 400, 0);
            left.gameObject.AddComponent<CanvasGroup>();
            right.gameObject.AddComponent<CanvasGroup>();
            tour2.AddComponent<FinTour2ManagerUI>().With("leftJauge", Picture("LeftGauge", round2Panel, null, -400, 150, true))
                .With("rightJauge", Picture("RightGauge", round2Panel, null, 400, 150, true)).With("leftContainer", left).With("rightContainer", right)
                .With("continueButton", Button("Round2Continue", round2Panel, "Continuer", null, 0, -400))
                .With("loseAnimator", loseAnimator).With("looseManager", looseManager);

            // The transition managers are all built at this point, so TransitionManager can
            // receive each one. The second round's manager is read back with GetComponent.
            transitions.AddComponent<TransitionManager>().With("simpleTransition", simpleManager).With("debriefTransition", debriefManager)
                .With("tour1manager", tour1Manager).With("tour2manager", tour2.GetComponent<FinTour2Manager>());
            transitions.AddComponent<TransitionManagerUI>().With("raycastBlocker", raycastBlocker);

            // Hints, popups and the click effect, drawn over the rest
            string[] hints = { "Appuie sur une carte pour la voir en grand", "Appuie sur Infos pour en savoir plus", "Glisse une carte dans un emplacement",
                "Attention à ton budget", "Pas convaincu ? Appuie sur Réécrire", "Appuie sur Infos pour comprendre l'actualité", "Choisis bien ta réponse" };
            // The seven hints are labels named Hint0 to Hint6, all at (0, −200) on the canvas.
            // They are built after the state objects so they come later among the canvas's
            // children.
            Node("TutoManager", canvas).AddComponent<TutoManager>()
                .With("tutoHandsObjects", hints.Select((hint, i) => Label("Hint" + i, canvas, hint, 0, -200).gameObject).ToArray());

            GameObject popups = Node("Popups", canvas);
            PopupManager popupManager = popups.AddComponent<PopupManager>();
            GameObject dialogue = Node("Dialogue", popups, 0, 300);
            GameObject small = Node("SmallPopup", popups, 0, 300);
            GameObject big = Node("BigPopup", popups, 0, 300);
            // The five character icons are in the order given here: the director first, then the
            // four opponents.
            popupManager.With("dialoguePopup", dialogue).With("speakerField", Label("Speaker", dialogue, "", -300, 60)).With("dialogueField", Label("DialogueText", dialogue, ""))
                .With("speakerImage", Picture("SpeakerIcon", dialogue, null, -500, 0))
                .With("characterIcons", Art("directeur", "adversaire_1", "adversaire_2", "adversaire_3", "adversaire_4")).With("directorName", "Directeur de campagne")
                .With("smallPopup", small).With("smallTitleField", Label("SmallTitle", small, "", 0, 60)).With("smallContentField", Label("SmallText", small, ""))
                .With("bigPopup", big).With("bigBackground", Picture("BigPopupBackground", big, null))
                .With("bigTitleField", Label("PopupTitle", big, "", 0, 60)).With("bigContentField", Label("PopupText", big, ""));
            Button("Next", dialogue, "Suivant", popupManager.CloseDialoguePopup, 300, -80);
            Button("SmallOk", small, "OK", () => small.SetActive(false), 300, -80);
            Button("PopupClose", big, "Fermer", () => big.SetActive(false), 300, -80);
            // The close buttons are attached while the popups are still active, and then all three
            // popups are hidden together.
            foreach (GameObject popup in new[] { dialogue, small, big })
                popup.SetActive(false);

            GameObject effects = Node("Effects", canvas);
            // The click effect template is a single image showing the effet_clic sprite, kept
            // under the inactive Prefabs node.
            effects.AddComponent<MegaFXManager>().With("FX", Prefab(prefabs, "FX", fx => fx.AddComponent<Image>().sprite = Art("effet_clic")[0]));
            return inputs;
        }

        /// <summary>
        /// Creates a named object under parent, or as a root when parent is null, then sets its
        /// anchored position and size. By default it is 100×100 at the parent's origin. The cast
        /// expects the new object's transform to be a RectTransform.
        /// </summary>
        private static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float width = 100, float height = 100)
        {
            GameObject node = new GameObject(name);
            if (parent != null)
                node.transform.SetParent(parent.transform);
            RectTransform rect = (RectTransform)node.transform;
            rect.anchoredPosition = new Vector2(x, y);
            rect.sizeDelta = new Vector2(width, height);
            return node;
        }

        /// <summary>
        /// Returns one new Sprite per name, in the order given, each carrying only that name.
        /// </summary>
        private static Sprite[] Art(params string[] names) => names.Select(name => new Sprite { name = name }).ToArray();

        /// <summary>
        /// Adds a Text to a new node. Game's Find matches either the node's name or this text.
        /// </summary>
        private static Text Label(string name, GameObject parent, string text, float x = 0, float y = 0)
        {
            Text label = Node(name, parent, x, y).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A null sprite leaves the image without a sprite. A gauge is Filled and starts at a
        /// fillAmount of 0 (empty); any other image is Simple with a fill of 1.
        /// </summary>
        private static Image Picture(string name, GameObject parent, string sprite, float x = 0, float y = 0, bool gauge = false)
        {
            Image image = Node(name, parent, x, y).AddComponent<Image>();
            image.sprite = sprite == null ? null : Art(sprite)[0];
            image.type = gauge ? Image.Type.Filled : Image.Type.Simple;
            image.fillAmount = gauge ? 0 : 1;
            return image;
        }

        /// <summary>
        /// The Button goes on the same object as its Text label, so Game's Find reaches the button
        /// by its name or its label. A null action becomes an empty one, so AddListener never
        /// receives null.
        /// </summary>
        private static GameObject Button(string name, GameObject parent, string label, Action onClick, float x = 0, float y = 0)
        {
            GameObject button = Label(name, parent, label, x, y).gameObject;
            button.AddComponent<Button>().onClick.AddListener(onClick ?? (() => { }));
            return button;
        }

        /// <summary>
        /// Templates default to 200×280 under the given holder, which is the inactive Prefabs node
        /// in every call here. build fills the template before it is returned.
        /// </summary>
        private static GameObject Prefab(GameObject holder, string name, Action<GameObject> build)
        {
            GameObject prefab = Node(name, holder, 0, 0, 200, 280);
            build(prefab);
            return prefab;
        }

        /// <summary>
        /// Adds a 1920×1080 image at the panel's centre, named Background.
        /// </summary>
        private static void Background(GameObject panel) => Node("Background", panel, 0, 0, 1920, 1080).AddComponent<Image>();

        /// <summary>A transition's panel: its animation shows it and calls Appear and Disappear.</summary>
        private static GameObject Panel(string name, GameObject transition)
        {
            // The animator maps each value of its "show" parameter to an event name, Appear when
            // true and Disappear when false, and TransitionAnimationEvents sits on the same object
            // to receive them.
            GameObject panel = Node(name, transition);
            Animator animator = panel.AddComponent<Animator>();
            animator.showParameter = "show";
            animator.clipEvents[("show", true)] = "Appear";
            animator.clipEvents[("show", false)] = "Disappear";
            panel.AddComponent<TransitionAnimationEvents>();
            Background(panel);
            return panel;
        }

        private static FinTour1CandidatContainer Candidate(string name, GameObject parent, float x, float y)
        {
            // The name label sits at x −100 and the percentage label at x 100, relative to the
            // container.
            GameObject container = Node(name, parent, x, y);
            return container.AddComponent<FinTour1CandidatContainer>().With("nameField", Label(name + "Name", container, "", -100))
                .With("percentField", Label(name + "Percent", container, "", 100));
        }

        /// <summary>A state: its scene manager, and its panel as child 0.</summary>
        private static GameObject StateObject(string name, GameObject parent, State state, params State[] next)
        {
            // The panel node is created first so it is always child 0, which Build and Module rely
            // on. Exactly eight next states are kept as they are. Any other count repeats next[0]
            // eight times: one state gives eight copies, extra states are ignored, and none makes
            // next[0] throw.
            GameObject stateObject = Node(name, parent);
            Node(name + "Panel", stateObject);
            stateObject.AddComponent<SceneManager>().With("selfState", state)
                .With("nextStates", next.Length == 8 ? next.ToList() : Enumerable.Repeat(next[0], 8).ToList());
            return stateObject;
        }

        /// <summary>A questions module: its question, its answers (child 0 the scroll area, child 1 the answers) and its info button.</summary>
        private static QuestionsModule Module(string name, GameObject parent, JsonElement questions, State state, int answerCount, params State[] next)
        {
            // The module's data comes from the questions property named after the lowercased
            // module name; "Reaction" reads "reaction".
            GameObject stateObject = StateObject(name, parent, state, next);
            GameObject panel = stateObject.transform.GetChild(0).gameObject;
            QuestionsModule module = stateObject.AddComponent<QuestionsModule>();
            Data.Fill(module, questions.GetProperty(name.ToLower()));
            Label("Question", panel, "", 0, 300).gameObject.AddComponent<QuestionText>().With("interviewer", new Animator[0]).With("candidats", new Animator[0]);
            GameObject answers = Node("Answers", panel, 0, -50);
            answers.AddComponent<QuestionAnswers>();
            Node("ScrollArea", answers);
            GameObject answerList = Node("AnswerList", answers);
            GridLayoutGroup layout = answerList.AddComponent<GridLayoutGroup>();
            layout.cellSize = new Vector2(600, 265);
            layout.spacing = new Vector2(30, 0);
            for (int i = 0; i < answerCount; i++)
            {
                // The index is copied per iteration so that each button's lambda passes its own
                // answer number, 0 upward, to AcceptAnswer.
                int index = i;
                // Reaction buttons read "Réagir" and all others read "Répondre". Each button's
                // answer text goes in a Bubble node under it.
                GameObject answer = Button("Answer" + (i + 1), answerList, state == State.Reaction ? "Réagir" : "Répondre", () => module.AcceptAnswer(index));
                Label("AnswerText" + (i + 1), Node("Bubble", answer), "");
            }
            Button("Infos", panel, "Infos", module.ShowInfoPopup, 700, 300);
            return module;
        }
    }
}
