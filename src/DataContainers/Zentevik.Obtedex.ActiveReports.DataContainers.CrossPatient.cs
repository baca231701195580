using System;
using System.Collections.Generic;
using System.Data;

namespace Zentevik.Obtedex.ActiveReports.DataContainers.CrossPatient;

/// <summary>The offices and period of a cross-patient report.</summary>
public class CrossPatientReportSettings
{
    public List<int> OfficeIDs { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}

/// <summary>An office and its patients.</summary>
public class CrossPatientOfficeGroup
{
    public int OfficeID { get; set; }
    public int? ParentOfficeID { get; set; }
    public string Name { get; set; }
    public DataTable Patients { get; set; }
}

/// <summary>An office's phoned-in compliance interactions.</summary>
public class CrossPatientPhonedInOfficeGroup
{
    public DataTable Interactions { get; set; }
}
