using System;
using System.Collections.Generic;
using Zentevik.Obtedex.TherapyDataContainers.PTD;

namespace Zentevik.Obtedex.TherapyDataContainers.PSTD;

/// <summary>Where a therapy day starts: noon or midnight.</summary>
public enum PatientSummarizedTherapyDataView
{
    NoonToNoon,
    MidnightToMidnight
}

/// <summary>A patient's therapy data over a period, summarized per therapy day.</summary>
public class PatientSummarizedTherapyData
{
    public PatientSummarizedTherapyDataView View { get; set; }
    public SortedList<DateTime, double> UsageHours { get; set; } = new SortedList<DateTime, double>();
    public SortedList<DateTime, double> BlowerHours { get; set; } = new SortedList<DateTime, double>();
    public SortedList<DateTime, DataModeSourceSpan> Spans { get; set; } = new SortedList<DateTime, DataModeSourceSpan>();
}
