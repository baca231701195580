using System;
using System.Collections.Generic;
using System.Data;
using Zentevik.Obtedex.TherapyDataContainers.PSTD;
using Zentevik.Obtedex.TherapyDataContainers.PTD;

namespace Zentevik.Obtedex.ActiveReports.DataContainers;

/// <summary>A patient's demographics.</summary>
public class Patient
{
    public int PatientID { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime DateOfBirth { get; set; }
    public string NHSNumber { get; set; }
}

/// <summary>Each patient's most recently dispensed mask.</summary>
public class MaskReplacementData
{
    public DataTable Masks { get; set; }
}

/// <summary>A patient activation interaction.</summary>
public class PatientActivationData
{
    public int InteractionID { get; set; }
    public int PatientID { get; set; }
    public DateTime InteractionDate { get; set; }
    public string Notes { get; set; }
}

/// <summary>A patient deactivation interaction.</summary>
public class PatientDeactivationData
{
    public int InteractionID { get; set; }
    public int PatientID { get; set; }
    public DateTime InteractionDate { get; set; }
    public string Notes { get; set; }
}

/// <summary>Equipment dispensed at an interaction.</summary>
public class EquipmentInteraction
{
    public string Model { get; set; }
    public string SerialNumber { get; set; }
    public DateTime DispensedDate { get; set; }
}

/// <summary>A patient's contacts recorded at an interaction.</summary>
public class PatientContactInteraction
{
    public DataTable Contacts { get; set; }
}

/// <summary>A device prescription.</summary>
public class DeviceRxInteraction
{
    public int PatientID { get; set; }
    public string Mode { get; set; }
    public double Pressure { get; set; }
}

/// <summary>An HL7 order.</summary>
public class HL7OrderData
{
    public int HL7OrderID { get; set; }
    public int InteractionID { get; set; }
    public string OrderNumber { get; set; }
    public DateTime OrderDate { get; set; }
}

/// <summary>The responses of a phoned-in compliance interaction.</summary>
public class PhonedInComplianceData
{
    public int InteractionID { get; set; }
    public DataTable Responses { get; set; }
}

/// <summary>A patient and all its interactions.</summary>
public class PatientHistoryData
{
    public Patient Patient { get; set; }
    public string Identifier { get; set; }
    public DataTable Interactions { get; set; }
}

/// <summary>A performance check of a patient's device.</summary>
public class PerformanceCheckData
{
    public double Leak { get; set; }
    public string Result { get; set; }
}

/// <summary>The responses of a compliance VIC interaction.</summary>
public class ComplianceVICData
{
    public int InteractionID { get; set; }
    public DataTable Responses { get; set; }
}

/// <summary>The responses of a compliance VIC 90 interaction.</summary>
public class ComplianceVIC90Data
{
    public int InteractionID { get; set; }
    public DataTable Responses { get; set; }
}

/// <summary>A therapy report template.</summary>
public class ReportTemplate
{
    public int ReportTemplateID { get; set; }
    public string Name { get; set; }
    public string ReportType { get; set; }
    public string FlowGenerator { get; set; }
}

/// <summary>The therapy spans of one day, for the waveform report.</summary>
public class WaveformReportSettings
{
    public int PatientID { get; set; }
    public Patient Patient { get; set; }
    public DateTime SelectedDate { get; set; }
    public PatientSummarizedTherapyDataView View { get; set; }
    public SortedList<DateTime, DataModeSourceSpan> Spans { get; set; }
}

/// <summary>A therapy report: its arguments, the summarized data and the compliance figures.</summary>
public class TherapyReportSettings
{
    public string SoftwareVersion { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public PatientSummarizedTherapyDataView View { get; set; }
    public TherapyDataReportParameters Parameters { get; set; }
    public DeviceData Device { get; set; }
    public PatientSummarizedTherapyData PSTD { get; set; }
    public int DaysInPeriod { get; set; }
    public int DaysUsed { get; set; }
    public int DaysAboveMinimum { get; set; }
    public double AverageHours { get; set; }
    public double CompliancePercent { get; set; }
    public List<DateTime> DetailDays { get; set; }
}

/// <summary>The options of a therapy report.</summary>
public class TherapyDataReportParameters
{
    public Patient Patient { get; set; }
    public bool IncludeInActiveDays { get; set; }
    public int MinimumHours { get; set; }
    public bool ReportComplianceByBlowerTime { get; set; }
    public int MaxDetailDays { get; set; }
    public bool UseUKFeatureNHSNumber { get; set; }
}
