namespace Encore.DataContainers.Prescription;

/// <summary>The therapy device types that a report template is made for.</summary>
public enum TherapyDataReportType
{
    CPAP,
    BiLevel,
    Vent
}
