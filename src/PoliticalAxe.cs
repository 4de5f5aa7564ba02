/// <summary>
/// The themes of the campaign, each one a group of voters
/// </summary>
public enum PoliticalAxe { Ecology = 0, Economy, Security, Social, Education, Europe }

public static class PoliticalAxesTools
{
    /// <summary>
    /// The french label of a political axe
    /// </summary>
    /// <param name="axe">The political axe</param>
    public static string Trad(PoliticalAxe axe)
    {
        switch (axe)
        {
            case PoliticalAxe.Ecology: return "Écologie";
            case PoliticalAxe.Economy: return "Économie";
            case PoliticalAxe.Security: return "Sécurité";
            case PoliticalAxe.Social: return "Social";
            case PoliticalAxe.Education: return "Éducation";
            default: return "Europe";
        }
    }
}
