/// <summary>
/// Les 2 cotés 
/// </summary>
public enum Side { Left = 0, Right}
