using System.Data;

namespace Zentevik.Obtedex.ActiveReports.DataContainers.PatientMessages;

/// <summary>The messages left for a patient at an interaction.</summary>
public class PatientMessagesData
{
    public DataTable Messages { get; set; }
}

/// <summary>The messages cleared at an interaction.</summary>
public class PatientMessagesClearedData
{
    public DataTable Messages { get; set; }
}
