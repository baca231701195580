using System;
using System.Collections.Generic;

namespace Zentevik.Obtedex.TherapyDataContainers.PTD;

/// <summary>A patient's therapy device and the spans it recorded.</summary>
public class PatientTherapyDeviceData
{
    public int PatientID { get; set; }
    public DeviceData Device { get; set; }
    public SortedList<DateTime, DataModeSourceSpan> Spans { get; set; } = new SortedList<DateTime, DataModeSourceSpan>();
}

/// <summary>A therapy device.</summary>
public class DeviceData
{
    public string SerialNumber { get; set; }
    public string FlowGenerator { get; set; }
}

/// <summary>A span of therapy in one data mode.</summary>
public class DataModeSourceSpan
{
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
    public string DataMode { get; set; }
    public double Pressure { get; set; }
    public double MaskOnMinutes { get; set; }
}
