/// <summary>
/// The kinds of question modules (the market is an interview module)
/// </summary>
public enum QuestionsType { Reaction = 0, Interview, Debate }
