/*
 * Exercises the three report-data services that the factory hands out, against a temporary SQLite
 * file seeded once from Data.sql in the static constructor. Every test calls a service and
 * flattens its result into one string or tuple, so a single equality compares many figures at
 * once. Rows turns a DataTable or an XML report stream into text, and Figures does the same for a
 * therapy report's settings. The tests share the seeded database and only read from it, so they do
 * not depend on each other's order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.Json;
using Encore.DataContainers;
using Encore.DataContainers.People;
using Encore.DataContainers.Prescription;
using Encore.ReportsManagement.Contract.Factories;
using Encore.ReportsManagement.Contract.Interfaces;
using Microsoft.Data.Sqlite;
using Zentevik.Obtedex.ActiveReports.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers.CrossPatient;
using Zentevik.Obtedex.TherapyDataContainers.PSTD;
using Zentevik.Obtedex.TherapyDataContainers.PTD;
using Xunit;

namespace Encore.ReportsManagement.Tests;

/// <summary>
/// The three report-data services, got through the factory, on the data of Data.sql.
/// </summary>
public class FactoryTests
{
    /// <summary>
    /// Static field initializers run before the static constructor body, so these three objects
    /// exist before the environment variable below is set.
    /// </summary>
    private static readonly IRetrieveBusinessReportData Business = ReportsManagementFactory.GetObject<IRetrieveBusinessReportData>();
    private static readonly IRetrieveInteractionReportData Interaction = ReportsManagementFactory.GetObject<IRetrieveInteractionReportData>();
    private static readonly IRetrieveTherapyReportData Therapy = ReportsManagementFactory.GetObject<IRetrieveTherapyReportData>();
    /// <summary>
    /// The expected figures count four days in the period from Start to End, so both ends are
    /// included.
    /// </summary>
    private static readonly DateTime Start = new DateTime(2026, 1, 1), End = new DateTime(2026, 1, 4), January = new DateTime(2026, 1, 31);

    static FactoryTests()
    {
        // GetTempFileName creates an empty file. The seeding connection below opens the same path
        // that the variable names.
        string path = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("ENCORE_REPORTS_DB", path);
        // Makes one service call after the variable is set and before the script runs.
        Interaction.GetPersonName(0);
        using SqliteConnection connection = new SqliteConnection("Data Source=" + path);
        connection.Open();
        using SqliteCommand command = connection.CreateCommand();
        // The whole script is one command text, and ExecuteNonQuery runs all of its statements on
        // the open connection.
        command.CommandText = File.ReadAllText("Data.sql");
        command.ExecuteNonQuery();
    }

    // A table's rows, or a report's Details rows: the named columns' values.
    private static string Rows(object data, params string[] columns)
    {
        // An XML stream is loaded into this DataSet. A DataTable is used as it is. Any other input
        // leaves the Details lookup null, and the Rows call then throws.
        DataSet report = new DataSet();
        if (data is MemoryStream stream)
        {
            report.ReadXml(stream);
        }
        DataTable table = data as DataTable ?? report.Tables["Details"];
        // Columns are joined with commas and rows with spaces. For example, two Details rows give
        // "M1,1 D1,1", and a table with no rows gives an empty string.
        return string.Join(" ", table.Rows.Cast<DataRow>().Select(row => string.Join(",", columns.Select(column => row[column]))));
    }

    // Version, NHS flag, patient: days in period, used, above the minimum, average hours, compliance, detail days.
    private static string Figures(TherapyReportSettings s) => $"{s.SoftwareVersion} {s.Parameters.UseUKFeatureNHSNumber} {s.Parameters.Patient?.FirstName}: " +
        $"{s.DaysInPeriod} {s.DaysUsed} {s.DaysAboveMinimum} {s.AverageHours} {s.CompliancePercent} {string.Join(" ", s.DetailDays.Select(day => day.Day))}";

    [Fact]
    public void AnInterfaceThatIsNotRegisteredThrows()
    {
        // IDisposable is never registered, so the factory lookup is expected to fail rather than
        // return null.
        Assert.Throws<InvalidOperationException>(() => ReportsManagementFactory.GetObject<IDisposable>());
    }

    [Fact]
    public void BusinessCallsReadTheirData()
    {
        // Both office IDs are asked for, and the phoned-in groups are keyed by them. Office 2 is
        // present but has no interactions, which gives the empty entry in the expected array.
        CrossPatientReportSettings settings = new CrossPatientReportSettings { OfficeIDs = new List<int> { 1, 2 }, StartDate = Start, EndDate = January };
        PRSRegistrationDetail[] registrations = { new PRSRegistrationDetail { Status = "Registered" } };
        CrossPatientOfficeGroup east = Business.BuildCrossPatientGroups(settings)[0];
        IDictionary<int, CrossPatientPhonedInOfficeGroup> calls = Business.BuildCrossPatientPhonedInGroups(settings);
        Assert.Equal(new[] { "East", "Bob", "3", "", "M2 M3", "MOD1,1 MOD2,1", "Acme", "Smith", "Registered", "Changed", "NHS1 NHS2" }, new[] {
            east.Name, Rows(east.Patients, "FirstName"), Rows(calls[1].Interactions, "InteractionID"), Rows(calls[2].Interactions, "InteractionID"),
            Rows(Business.GetMaskReplacementData().Masks, "Model"), Rows(Business.GetModemUsageReportDetails("1", Start, January), "EncoreModemID", "Events"), Rows(Business.GetCompanyUserReportDetails("1"), "Company"),
            Rows(Business.GetCNAMBillingReport(1), "LastName"), Rows(Business.GetAIMIntegrationReportDetails("1", registrations), "Status"),
            Rows(Business.GetCCBAuditData("CCB1", "EA1").Changes, "Change"), string.Join(" ", Business.GetFullPatientDemographics().Select(patient => patient.NHSNumber)) });
    }

    [Fact]
    public void DispensingReportFiltersByPeriodOfficeAndTypeAndSwitchesPrescriptionAndNHSNumber()
    {
        DataSet report = new DataSet();
        // With both flags true, Patient shows the NHS number and Mode shows the prescription. With
        // both false, the second call expects patient IDs and an empty Mode, and only office 1's
        // rows.
        report.ReadXml(Business.GetDispensingReportDetails("1", Start, January, new List<int> { 1, 2 }, new List<EquipmentType> { EquipmentType.Mask }, true, true));
        Assert.Equal("DispensingReport 1 M1,NHS1,BiLevel M3,NHS2,", string.Join(" ", report.DataSetName, Rows(report.Tables["Header"], "SoftwareVersion"),
            Rows(report.Tables["Details"], "Model", "Patient", "Mode")));
        Assert.Equal("M1,1, D1,1,", Rows(Business.GetDispensingReportDetails("1", Start, January, new List<int> { 1 },
            new List<EquipmentType> { EquipmentType.Device, EquipmentType.Mask }, false, false), "Model", "Patient", "Mode"));
    }

    [Fact]
    public void ModemHistoryFiltersWhereGivenOrReadsOneModem()
    {
        // Each call sets at most one filter, and null means that filter is not applied. For
        // example, only assigned set to 0 gives just "Stock", and only assigned set to 1 gives
        // just "Assigned".
        Func<int?, bool?, int?, string> events = (office, active, assigned) => Rows(Business.GetModemHistoryReportDetails("1", Start, office, January, active, assigned), "Event");
        Assert.Equal(new[] { "Assigned Stock", "Stock", "Assigned", "Stock", "Assigned" }, new[] { events(null, null, null), events(2, null, null), events(null, true, null), events(null, null, 0), events(null, null, 1) });
        // The overload that takes a modem ID reads only that modem's history over the wider range
        // ending a month after End.
        Assert.Equal("NHS1 NHS1", Rows(Business.GetModemHistoryReportDetails("1", Start, End.AddMonths(1), "MOD1"), "NHSNumber"));
    }

    [Fact]
    public void InteractionCallsReadTheirRecords()
    {
        Assert.Equal("on off M1 Dr Who 8 ORD1 ORD1 Pass Call us Call us Brown 1960 Comfort? Naps? slight never short fosq follow phoned vic b custom", string.Join(" ",
            Interaction.GetPatientActivationData(1).Notes, Interaction.GetPatientDeactivationData(2).Notes, Interaction.GetEquipmentInteraction(1, 1, EquipmentType.Mask).Model,
            Rows(Interaction.GetPatientContacts(1, 1).Contacts, "Name"), Interaction.GetDeviceRxInteraction(1, 1).Pressure, Interaction.GetHL7OrderByOrderID(1).OrderNumber,
            Interaction.GetHL7OrderByInteractionID(1).OrderNumber, Interaction.GetPerformanceCheckInteractionData(1, 1).Result, Rows(Interaction.GetPatientMessagesData(1).Messages, "Message"),
            Rows(Interaction.GetPatientMessagesClearedData(2).Messages, "Message"), Interaction.GetPersonName(3).LastName, Interaction.GetPatientData(1).DateOfBirth.Year,
            Rows(Interaction.GetBlankCustomQuestionaire(1).Responses, "Question"), Rows(Interaction.GetESSQuestionnaires(8).Responses, "Answer"),
            Rows(Interaction.GetShortFOSQQuestionnaires(10).Responses, "Answer"), Rows(Interaction.GetFOSQQuestionnaires(11).Responses, "Answer"),
            Rows(Interaction.GetFollowUpQuestionnaires(12).Responses, "Answer"), Rows(Interaction.GetPhonedInComplianceDataByInteractionID(3).Responses, "Answer"),
            Rows(Interaction.GetComplianceVicDataByInteractionID(13).Responses, "Answer"), Rows(Interaction.GetComplianceVic90DataByInteractionID(6).Responses, "Answer"),
            Rows(Interaction.GetCustomQuestionaire(9).Responses, "Answer")));
    }

    [Fact]
    public void AnIdWithNoRecordOfItsKindGivesNull()
    {
        // Each ID exists but has no record of the kind asked for, so each call is expected to
        // return null rather than throw.
        Assert.All(new object[] { Interaction.GetPatientActivationData(2), Interaction.GetPatientMessagesClearedData(1), Interaction.GetPatientHistoryData(9, false, null) }, Assert.Null);
    }

    [Fact]
    public void Vic90CurrentAndPreviousIsThisInteractionThenThePatientsLatestEarlierOne()
    {
        // Interaction 7 yields itself and then 6. Interaction 5 yields only itself, because the
        // patient has no earlier VIC 90 interaction.
        Assert.Equal(new[] { 7, 6, 5 }, Interaction.GetComplianceVIC90DataCurrentAndPreviousByInteraction(1, 7)
            .Concat(Interaction.GetComplianceVIC90DataCurrentAndPreviousByInteraction(1, 5)).Select(data => data.InteractionID));
    }

    [Fact]
    public void PatientHistoryListsInteractionsOldestFirstUnderTheChosenIdentifier()
    {
        // With the flag true the identifier is the NHS number, and with it false the identifier is
        // the patient ID, "1". The interaction IDs are expected in exactly this order.
        Assert.Equal("NHS1 1 3 5 8 9 10 11 12 13 6 2 7 1", Interaction.GetPatientHistoryData(1, true, null).Identifier + " "
            + Rows(Interaction.GetPatientHistoryData(1, true, null).Interactions, "InteractionID") + " " + Interaction.GetPatientHistoryData(1, false, null).Identifier);
    }

    [Fact]
    public void EachTherapyOverloadHandsOnItsOwnValuesAndTheFiguresFollowThem()
    {
        // Each string is version, NHS flag and patient, then days in period, days used, days above
        // the minimum, average hours, compliance and detail days. The figures fit compliance as
        // days above the minimum over days in period, for example 1 of 4 gives 25. Average hours
        // fit total hours over days in period, for example 11 hours over 4 days gives 2.75 and
        // over 2 days gives 5.5.
        Assert.Equal(new[] { " False Ann: 4 2 1 1.5 25 1 3", " False Ann: 2 2 2 3 100 3", "v False Ann: 4 2 2 2.75 50 3", "v True Ann: 4 2 2 2.75 50 3",
            "v True Ann: 2 2 1 5.5 50 3", "v False Ann: 4 2 2 2.75 50 3", "v False Ann: 2 2 1 5.5 50 3", " False Ann: 2 2 1 5.5 50 3", " False Ann: 2 2 2 5.5 100 3" }, new[] {
            Therapy.GetTherapyReportSettings(1, Start, End), Therapy.GetTherapyReportSettings(1, Start, End, false, 1, 1), Therapy.GetTherapyReportSettings("v", 1, null, Start, End, true, 1),
            Therapy.GetTherapyReportSettings("v", 1, null, Start, End, true, 1, true), Therapy.GetTherapyReportSettings("v", 1, null, Start, End, false, 5, true, 1, true),
            Therapy.GetTherapyReportSettings("v", 3, null, true, 1), Therapy.GetTherapyReportSettings("v", 1, null, Start, End, false, 5, true, 1),
            Therapy.GetTherapyReportSettings(1, Start, End, false, 5, true, 1), Therapy.GetTherapyReportSettings(1, Start, End, false, true, 1) }.Select(Figures));
        Assert.Equal("BiLevel", Therapy.GetPrescriptionFromPSTD(Therapy.GetTherapyReportSettings(1, Start, End).PSTD, 1).Mode);
    }

    [Fact]
    public void TherapyDaysStartAtNoonOrMidnightByTheView()
    {
        // The span data is taken from the noon-to-noon waveform read for Start and passed in as
        // device data, not read from the database.
        PatientTherapyDeviceData ptd = new PatientTherapyDeviceData { Spans = Therapy.GetWaveformReportData(1, null, Start).Spans };
        // No patient or version is given, which leaves the version and name empty. With a
        // three-hour minimum, one of the two days passes, giving 50 percent.
        Assert.Equal(" False : 2 2 1 2.5 50 1 2", Figures(Therapy.GetTherapyReportSettings(null, ptd, PatientSummarizedTherapyDataView.MidnightToMidnight, null, Start, End,
            new TherapyDataReportParameters { MinimumHours = 3, MaxDetailDays = 31 })));
        // The same day yields two spans when the day starts at noon and one when it starts at
        // midnight.
        Assert.Equal((2, 1), (ptd.Spans.Count, Therapy.GetWaveformReportData(1, null, Start, PatientSummarizedTherapyDataView.MidnightToMidnight).Spans.Count));
    }

    [Fact]
    public void ReferralDataIsMovedByTheTimeZoneOffset()
    {
        byte[] data = JsonSerializer.SerializeToUtf8Bytes(new PatientTherapyDeviceData { Spans = Therapy.GetWaveformReportData(1, null, Start).Spans });
        // The device data is passed as UTF-8 JSON bytes, together with a referral patient and an
        // offset of 14. The first summarized span is then expected to start at hour 12.
        TherapyReportSettings settings = Therapy.GetTherapyReportSettings("v", 7, data, new ReferralPatient { FirstName = "Ref" }, 14);
        Assert.Equal(("v False Ref: 1 1 1 5 100 2", 12), (Figures(settings), settings.PSTD.Spans.Keys[0].Hour));
    }

    [Fact]
    public void DownloadEndpointsGiveThePeriodOfAnInteractionOrNull()
    {
        Assert.Equal(Tuple.Create(Start, End, true), Therapy.GetDownloadEndpointsByInteractionId(3));
        // Interaction 4 gives null instead of a settings object.
        Assert.Null(Therapy.GetTherapyReportSettings("v", 4, null, false, 31));
    }

    [Fact]
    public void TemplatesAreFoundOrCreatedByTypeAndFlowGenerator()
    {
        // The first lookup may create the template. The second identical lookup must return the
        // same ID, so it finds the template rather than creating another one.
        int biLevel = Therapy.GetTemplateIDNumber(1, TherapyDataReportType.BiLevel);
        // Patient 1's spans map to template 1, while patient 2's spans map to a template named
        // "Vent AirFlow".
        Assert.Equal(("BiLevel AirFlow", biLevel, 1, "Vent AirFlow"), (Therapy.GetReportTemplateByID(biLevel).Name,
            Therapy.GetTemplateIDNumber(1, TherapyDataReportType.BiLevel), Therapy.HandleVentTemplates(1, Therapy.GetWaveformReportData(1, null, Start).Spans),
            Therapy.GetReportTemplateByID(Therapy.HandleVentTemplates(1, Therapy.GetWaveformReportData(2, null, Start).Spans)).Name));
    }
}
