/// <summary>
/// The kinds of transitions: inside a week, at the end of a week, at the end of a round
/// </summary>
public enum TransitionType { Simple = 0, Debrief, Tour }
