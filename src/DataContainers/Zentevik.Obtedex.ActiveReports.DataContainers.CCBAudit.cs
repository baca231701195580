using System.Data;

namespace Zentevik.Obtedex.ActiveReports.DataContainers.CCBAudit;

/// <summary>The changes audited under a CCB number on an EA instance.</summary>
public class CCBAuditData
{
    public string CCBNumber { get; set; }
    public string EAInstance { get; set; }
    public DataTable Changes { get; set; }
}
