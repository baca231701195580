/*
 * Therapy spans and the device come from the database by patient, or from a JSON payload for a
 * referral. Each span is assigned to a therapy day by its start time, and usage and blower hours
 * are summed per day. The overload that takes a PatientTherapyDeviceData turns those sums into day
 * counts, an average and a compliance percentage. Report template IDs are looked up by report type
 * and flow generator, and a template is inserted when none matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Encore.DataContainers.People;
using Encore.DataContainers.Prescription;
using Encore.ReportsManagement.Contract.Interfaces;
using Zentevik.Obtedex.ActiveReports.DataContainers;
using Zentevik.Obtedex.TherapyDataContainers.PSTD;
using Zentevik.Obtedex.TherapyDataContainers.PTD;
using static Encore.ReportsManagement.BW.Database;

namespace Encore.ReportsManagement.BW;

/// <summary>
/// Summarizes therapy data for the reports; each GetTherapyReportSettings overload fills what it lacks and ends in the PTD one.
/// </summary>
public class RetrieveTherapyReportDataBW : IRetrieveTherapyReportData
{
    /// <summary>
    /// Returns null when no template has that ID.
    /// </summary>
    public ReportTemplate GetReportTemplateByID(int templateID) =>
        Row<ReportTemplate>("SELECT * FROM ReportTemplate WHERE ReportTemplateID = @p0", templateID);

    /// <summary>
    /// The latest span by start time supplies the mode and pressure. Last throws if there are no
    /// spans.
    /// </summary>
    public DeviceRxInteraction GetPrescriptionFromPSTD(PatientSummarizedTherapyData pstd, int patientId) =>
        new DeviceRxInteraction { PatientID = patientId, Mode = pstd.Spans.Values.Last().DataMode, Pressure = pstd.Spans.Values.Last().Pressure };

    public WaveformReportSettings GetWaveformReportData(int patientId, Patient patient, DateTime selectedDate) =>
        GetWaveformReportData(patientId, patient, selectedDate, PatientSummarizedTherapyDataView.NoonToNoon);

    /// <summary>
    /// The start and end dates are both selectedDate, so only spans whose therapy day is that date
    /// are kept.
    /// </summary>
    public WaveformReportSettings GetWaveformReportData(int patientId, Patient patient, DateTime selectedDate, PatientSummarizedTherapyDataView view) =>
        new WaveformReportSettings { PatientID = patientId, Patient = patient, SelectedDate = selectedDate, View = view, Spans = Summarize(ReadTherapyData(patientId), view, selectedDate, selectedDate).Spans };

    /// <summary>
    /// The defaults count inactive days, use a 4-hour minimum, take compliance from usage rather
    /// than blower time and show up to 31 detail days.
    /// </summary>
    public TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate) =>
        GetTherapyReportSettings(null, patientID, null, startDate, endDate, true, 4, false, 31, false);

    public TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate, bool includeInActiveDays, int minimumHours, int maxDetailDays) =>
        GetTherapyReportSettings(null, patientID, null, startDate, endDate, includeInActiveDays, minimumHours, false, maxDetailDays, false);

    public TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool reportComplianceByBlowerTime, int maxDetailDays) =>
        GetTherapyReportSettings(softwareVersion, patientID, patient, startDate, endDate, true, 4, reportComplianceByBlowerTime, maxDetailDays, false);

    public TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool reportComplianceByBlowerTime, int maxDetailDays, bool useUKFeatureNHSNumber) =>
        GetTherapyReportSettings(softwareVersion, patientID, patient, startDate, endDate, true, 4, reportComplianceByBlowerTime, maxDetailDays, useUKFeatureNHSNumber);

    /// <summary>
    /// When no patient is passed, it is read by ID, and the Patient stays null if none exists. The
    /// therapy data is read either way.
    /// </summary>
    public TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool includeInActiveDays, int minimumHours, bool reportComplianceByBlowerTime, int maxDetailDays, bool useUKFeatureNHSNumber)
    {
        PatientTherapyDeviceData ptd = ReadTherapyData(patientID);
        return GetTherapyReportSettings(softwareVersion, ptd, PatientSummarizedTherapyDataView.NoonToNoon, ptd.Device, startDate, endDate, new TherapyDataReportParameters
        {
            Patient = patient ?? new RetrieveInteractionReportDataBW().GetPatientData(patientID), IncludeInActiveDays = includeInActiveDays, MinimumHours = minimumHours,
            ReportComplianceByBlowerTime = reportComplianceByBlowerTime, MaxDetailDays = maxDetailDays, UseUKFeatureNHSNumber = useUKFeatureNHSNumber
        });
    }

    /// <summary>
    /// Returns null when the interaction has no DownloadReporting row. Otherwise that row's dates
    /// set the period, and the FQPass flag is not used. A missing Interaction row makes
    /// Convert.ToInt32(null) give patient ID 0.
    /// </summary>
    public TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int interactionID, Patient patient, bool reportComplianceByBlowerTime, int maxDetailDays) =>
        GetDownloadEndpointsByInteractionId(interactionID) is Tuple<DateTime, DateTime, bool> endpoints
            ? GetTherapyReportSettings(softwareVersion, Convert.ToInt32(Scalar("SELECT PatientID FROM Interaction WHERE InteractionID = @p0", interactionID)), patient,
                endpoints.Item1, endpoints.Item2, true, 4, reportComplianceByBlowerTime, maxDetailDays, false)
            : null;

    public TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool IncludeInActiveDays, int minimumHours, bool reportComplianceByBlowerTime, int maxDetailDays) =>
        GetTherapyReportSettings(softwareVersion, patientID, patient, startDate, endDate, IncludeInActiveDays, minimumHours, reportComplianceByBlowerTime, maxDetailDays, false);

    public TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int refPatientId, byte[] data, ReferralPatient referralPatient, double tzOffset)
    {
        // The payload is JSON, and the spans are shifted and re-keyed before summarizing.
        PatientTherapyDeviceData ptd = JsonSerializer.Deserialize<PatientTherapyDeviceData>(data);
        SortedList<DateTime, DataModeSourceSpan> spans = new SortedList<DateTime, DataModeSourceSpan>();
        foreach (DataModeSourceSpan span in ptd.Spans.Values)
        {
            // Spans are changed in place. With tzOffset -5, a span that starts at 03:00 moves to
            // 22:00 on the previous day.
            span.StartTime = span.StartTime.AddHours(tzOffset);
            span.EndTime = span.EndTime.AddHours(tzOffset);
            spans.Add(span.StartTime, span);
        }
        ptd.Spans = spans;
        Patient patient = new Patient { PatientID = refPatientId, FirstName = referralPatient.FirstName, LastName = referralPatient.LastName, DateOfBirth = referralPatient.DateOfBirth };
        PatientSummarizedTherapyDataView view = PatientSummarizedTherapyDataView.NoonToNoon;
        // The period runs from the first span's therapy day to the last span's. First throws when
        // the payload has no spans.
        return GetTherapyReportSettings(softwareVersion, ptd, view, ptd.Device, TherapyDay(spans.Keys.First(), view), TherapyDay(spans.Keys.Last(), view),
            new TherapyDataReportParameters { Patient = patient, IncludeInActiveDays = true, MinimumHours = 4, MaxDetailDays = 31 });
    }

    public TherapyReportSettings GetTherapyReportSettings(string softwareVersion, PatientTherapyDeviceData ptd, PatientSummarizedTherapyDataView view, DeviceData deviceData, DateTime startDate, DateTime endDate, TherapyDataReportParameters reportParams)
    {
        PatientSummarizedTherapyData pstd = Summarize(ptd, view, startDate, endDate);
        // Selects blower time or mask-on usage as the hours that decide compliance.
        SortedList<DateTime, double> hours = reportParams.ReportComplianceByBlowerTime ? pstd.BlowerHours : pstd.UsageHours;
        // With inactive days included, every calendar date from start to end counts, so the 1st to
        // the 3rd gives 3 days. Otherwise only days that have summed hours count.
        List<DateTime> days = reportParams.IncludeInActiveDays
            ? Enumerable.Range(0, (endDate.Date - startDate.Date).Days + 1).Select(i => startDate.Date.AddDays(i)).ToList()
            : hours.Keys.ToList();
        // A day with no recorded hours counts as 0.
        List<double> dayHours = days.Select(day => hours.GetValueOrDefault(day)).ToList();
        // The minimum is inclusive, so exactly 4 hours meets a 4-hour minimum.
        int daysAboveMinimum = dayHours.Count(h => h >= reportParams.MinimumHours);
        // AverageHours is 0 when there are no days. As an example, 20 days at or above the minimum
        // out of 30 gives a CompliancePercent of about 66.7. DetailDays keeps the last
        // MaxDetailDays days that have hours: 40 such days with a limit of 31 skips the first 9,
        // and a negative skip count skips none.
        return new TherapyReportSettings
        {
            SoftwareVersion = softwareVersion,
            StartDate = startDate,
            EndDate = endDate,
            View = view,
            Parameters = reportParams,
            Device = deviceData,
            PSTD = pstd,
            DaysInPeriod = days.Count,
            DaysUsed = dayHours.Count(h => h > 0),
            DaysAboveMinimum = daysAboveMinimum,
            AverageHours = dayHours.DefaultIfEmpty().Average(),
            CompliancePercent = days.Count == 0 ? 0 : 100.0 * daysAboveMinimum / days.Count,
            DetailDays = hours.Keys.Skip(hours.Count - reportParams.MaxDetailDays).ToList()
        };
    }

    public TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate, bool IncludeInActiveDays, int minimumHours, bool reportComplianceByBlowerTime, int maxDetailDays) =>
        GetTherapyReportSettings(null, patientID, null, startDate, endDate, IncludeInActiveDays, minimumHours, reportComplianceByBlowerTime, maxDetailDays, false);

    public TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate, bool includeInActiveDays, bool reportComplianceByBlowerTime, int maxDetailDays) =>
        GetTherapyReportSettings(null, patientID, null, startDate, endDate, includeInActiveDays, 4, reportComplianceByBlowerTime, maxDetailDays, false);

    /// <summary>
    /// Takes the first matching row, or null. Item3 carries the FQPass flag.
    /// </summary>
    public Tuple<DateTime, DateTime, bool> GetDownloadEndpointsByInteractionId(int interactionId) =>
        Table("SELECT StartDate, EndDate, FQPass FROM DownloadReporting WHERE InteractionID = @p0", interactionId).Rows.Cast<DataRow>()
            .Select(row => Tuple.Create(Convert.ToDateTime(row[0], CultureInfo.InvariantCulture), Convert.ToDateTime(row[1], CultureInfo.InvariantCulture), Convert.ToBoolean(row[2])))
            .FirstOrDefault();

    /// <summary>
    /// A patient with no device row gives a NULL flow generator, and IS matches that NULL as well.
    /// </summary>
    public int GetTemplateIDNumber(int patientID, TherapyDataReportType reportType) =>
        TemplateID(reportType.ToString(), Scalar("SELECT FlowGenerator FROM Device WHERE PatientID = @p0", patientID));

    /// <summary>
    /// If any span's mode is "Vent", the Vent template for the given template's flow generator is
    /// used. Otherwise the given ID is kept.
    /// </summary>
    public int HandleVentTemplates(int templateID, SortedList<DateTime, DataModeSourceSpan> spans) =>
        spans.Values.Any(span => span.DataMode == nameof(TherapyDataReportType.Vent))
            ? TemplateID(nameof(TherapyDataReportType.Vent), Scalar("SELECT FlowGenerator FROM ReportTemplate WHERE ReportTemplateID = @p0", templateID))
            : templateID;

    /// <summary>
    /// Finds the template, or inserts one and returns its new ID. The name joins the type and the
    /// flow generator with a space, and a NULL flow generator makes that concatenation, and so the
    /// name, NULL in SQLite.
    /// </summary>
    private static int TemplateID(string reportType, object flowGenerator) =>
        Convert.ToInt32(
            Scalar("SELECT ReportTemplateID FROM ReportTemplate WHERE ReportType = @p0 AND FlowGenerator IS @p1", reportType, flowGenerator)
            ?? Scalar("INSERT INTO ReportTemplate (Name, ReportType, FlowGenerator) VALUES (@p0 || ' ' || @p1, @p0, @p1) RETURNING ReportTemplateID", reportType, flowGenerator));

    /// <summary>
    /// Device is null when the patient has none. ToDictionary throws if two spans share a start
    /// time.
    /// </summary>
    private static PatientTherapyDeviceData ReadTherapyData(int patientID) => new PatientTherapyDeviceData
    {
        PatientID = patientID,
        Device = Row<DeviceData>("SELECT * FROM Device WHERE PatientID = @p0", patientID),
        Spans = new SortedList<DateTime, DataModeSourceSpan>(Rows<DataModeSourceSpan>("SELECT * FROM TherapySpan WHERE PatientID = @p0", patientID).ToDictionary(span => span.StartTime))
    };

    /// <summary>
    /// A span counts entirely toward the day of its start, even if it runs past that day's
    /// boundary. Only spans whose therapy day falls within the date range are kept.
    /// </summary>
    private static PatientSummarizedTherapyData Summarize(PatientTherapyDeviceData ptd, PatientSummarizedTherapyDataView view, DateTime startDate, DateTime endDate)
    {
        PatientSummarizedTherapyData pstd = new PatientSummarizedTherapyData { View = view };
        foreach (DataModeSourceSpan span in ptd.Spans.Values)
        {
            DateTime day = TherapyDay(span.StartTime, view);
            if (day >= startDate.Date && day <= endDate.Date)
            {
                // Mask-on minutes become hours, and a day's spans add up.
                pstd.UsageHours[day] = pstd.UsageHours.GetValueOrDefault(day) + span.MaskOnMinutes / 60;
                // Blower hours are the span's full duration from start to end.
                pstd.BlowerHours[day] = pstd.BlowerHours.GetValueOrDefault(day) + (span.EndTime - span.StartTime).TotalHours;
                pstd.Spans.Add(span.StartTime, span);
            }
        }
        return pstd;
    }

    /// <summary>
    /// The noon-to-noon view subtracts 12 hours first, as does any view other than
    /// midnight-to-midnight. So 02:00 on the 5th belongs to the 4th, and 13:00 on the 5th belongs
    /// to the 5th.
    /// </summary>
    private static DateTime TherapyDay(DateTime time, PatientSummarizedTherapyDataView view) =>
        view == PatientSummarizedTherapyDataView.MidnightToMidnight ? time.Date : time.AddHours(-12).Date;
}
