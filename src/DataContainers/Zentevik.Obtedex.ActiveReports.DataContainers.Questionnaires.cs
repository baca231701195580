using System.Data;

namespace Zentevik.Obtedex.ActiveReports.DataContainers.Questionnaires;

/// <summary>The responses of an ESS questionnaire.</summary>
public class ESSQuestionnaireData
{
    public int InteractionID { get; set; }
    public DataTable Responses { get; set; }
}

/// <summary>The responses of a short FOSQ questionnaire.</summary>
public class ShortFOSQQuestionnaireData
{
    public int InteractionID { get; set; }
    public DataTable Responses { get; set; }
}

/// <summary>The responses of a FOSQ questionnaire.</summary>
public class FOSQQuestionnaireData
{
    public int InteractionID { get; set; }
    public DataTable Responses { get; set; }
}

/// <summary>The responses of a follow-up questionnaire.</summary>
public class FollowUpQuestionnaireData
{
    public int InteractionID { get; set; }
    public DataTable Responses { get; set; }
}

/// <summary>A custom questionnaire: blank, its name and questions; completed, an interaction's responses.</summary>
public class CustomQuestionnaireInteractionData
{
    public int InteractionID { get; set; }
    public string Name { get; set; }
    public DataTable Responses { get; set; }
}
