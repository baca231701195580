/*
 * Each report is one SQL query against the shared database. The queries either fill container
 * objects that hold DataTables or go through PeriodReport and Report to become an XML stream.
 * Lists of IDs or names are sent as a single JSON array parameter and expanded with json_each, so
 * one placeholder holds any number of values. Period-bound reports put the start and end dates in
 * @p0 and @p1 and copy them into the header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.Json;
using Encore.DataContainers;
using Encore.DataContainers.People;
using Encore.ReportsManagement.Contract.Interfaces;
using Zentevik.Obtedex.ActiveReports.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers.CCBAudit;
using Zentevik.Obtedex.ActiveReports.DataContainers.CrossPatient;
using static Encore.ReportsManagement.BW.Database;

namespace Encore.ReportsManagement.BW;

/// <summary>
/// Reads the data of the business reports from the database.
/// </summary>
public class RetrieveBusinessReportsDataBW : IRetrieveBusinessReportData
{
    /// <summary>
    /// BETWEEN includes both ends, and date() drops the time on every side. An event at 18:00 on
    /// the end date therefore still counts.
    /// </summary>
    private const string Period = "date(@p0) AND date(@p1)";
    /// <summary>
    /// The text ends in "AND " so that each caller appends its own filter and ORDER BY. The LEFT
    /// JOIN keeps modems with no patient, whose NHSNumber is then NULL.
    /// </summary>
    private const string ModemHistory = "SELECT m.*, p.NHSNumber, h.EventDate, h.Event FROM ModemHistory h JOIN Modem m USING (ModemID) LEFT JOIN Patient p ON p.PatientID = m.PatientID WHERE date(h.EventDate) BETWEEN " + Period + " AND ";

    public IList<CrossPatientOfficeGroup> BuildCrossPatientGroups(CrossPatientReportSettings reportParameters)
    {
        // An empty OfficeIDs list serializes to "[]" and yields no groups.
        List<CrossPatientOfficeGroup> groups = Rows<CrossPatientOfficeGroup>(
            "SELECT * FROM Office WHERE OfficeID IN (SELECT value FROM json_each(@p0)) ORDER BY Name", JsonSerializer.Serialize(reportParameters.OfficeIDs));
        // Runs one patient query per office.
        groups.ForEach(group => group.Patients = Table(RetrieveInteractionReportDataBW.PatientSql + " WHERE p.OfficeID = @p0", group.OfficeID));
        return groups;
    }

    public IDictionary<int, CrossPatientPhonedInOfficeGroup> BuildCrossPatientPhonedInGroups(CrossPatientReportSettings reportParameters) =>
        reportParameters.OfficeIDs.ToDictionary(id => id, id => new CrossPatientPhonedInOfficeGroup { Interactions = Table("SELECT i.* FROM Interaction i JOIN Patient p USING (PatientID) WHERE i.InteractionType = 'PhonedInCompliance' AND date(i.InteractionDate) BETWEEN " + Period + " AND p.OfficeID = @p2 ORDER BY i.InteractionDate", reportParameters.StartDate, reportParameters.EndDate, id) });

    /// <summary>
    /// With a single MAX aggregate, SQLite takes the bare columns such as Model from the row that
    /// holds the latest DispensedDate in each patient's group.
    /// </summary>
    public MaskReplacementData GetMaskReplacementData() => new MaskReplacementData { Masks = Table("SELECT PatientID, FirstName, LastName, Model, MAX(DispensedDate) AS DispensedDate FROM Equipment JOIN Patient USING (PatientID) JOIN Person USING (PersonID) WHERE EquipmentType = 'Mask' GROUP BY PatientID") };

    public MemoryStream GetDispensingReportDetails(string softwareVersion, DateTime startDate, DateTime endDate, List<int> offices,
        List<EquipmentType> equipmentTypeList, bool currentPrescription, bool useNHSNumberFeature) => PeriodReport("DispensingReport", softwareVersion,
        "SELECT CASE WHEN @p2 THEN p.NHSNumber ELSE p.PatientID END AS Patient, e.EquipmentType, e.Model, e.SerialNumber, e.DispensedDate, r.Mode, r.Pressure FROM Equipment e JOIN Patient p USING (PatientID) LEFT JOIN DeviceRx r ON @p3 AND r.rowid = (SELECT MAX(rowid) FROM DeviceRx WHERE PatientID = p.PatientID) WHERE date(e.DispensedDate) BETWEEN " + Period + " AND p.OfficeID IN (SELECT value FROM json_each(@p4)) AND e.EquipmentType IN (SELECT value FROM json_each(@p5)) ORDER BY e.DispensedDate",
        startDate, endDate, useNHSNumberFeature, currentPrescription, JsonSerializer.Serialize(offices), JsonSerializer.Serialize(equipmentTypeList.Select(type => type.ToString())));

    /// <summary>
    /// A null filter turns its condition off. modemAssigned 0 keeps only unassigned modems, because
    /// (0 &lt;&gt; 0) is 0, which equals (PatientID IS NOT NULL) only when PatientID is NULL. Any
    /// other number keeps only assigned modems.
    /// </summary>
    public MemoryStream GetModemHistoryReportDetails(string softwareVersion, DateTime startDate, int? officeId, DateTime endDate, bool? modemActive, int? modemAssigned) =>
        PeriodReport("ModemHistoryReport", softwareVersion, ModemHistory + "(@p2 IS NULL OR m.OfficeID = @p2) AND (@p3 IS NULL OR m.Active = @p3) AND (@p4 IS NULL OR (@p4 <> 0) = (m.PatientID IS NOT NULL)) ORDER BY h.EventDate",
            startDate, endDate, officeId, modemActive, modemAssigned);

    /// <summary>
    /// Filters by a single modem's ID instead of by office, state and assignment.
    /// </summary>
    public MemoryStream GetModemHistoryReportDetails(string softwareVersion, DateTime startDate, DateTime endDate, string encoreModemId) =>
        PeriodReport("ModemHistoryReport", softwareVersion, ModemHistory + "m.EncoreModemID = @p2 ORDER BY h.EventDate", startDate, endDate, encoreModemId);

    /// <summary>
    /// The date test sits in the ON clause, so modems with no events in the period stay in the
    /// result. COUNT(h.ModemID) counts only matched events and gives 0 for them.
    /// </summary>
    public MemoryStream GetModemUsageReportDetails(string softwareVersion, DateTime startDate, DateTime endDate) => PeriodReport("ModemUsageReport", softwareVersion,
        "SELECT m.EncoreModemID, COUNT(h.ModemID) AS Events FROM Modem m LEFT JOIN ModemHistory h ON h.ModemID = m.ModemID AND date(h.EventDate) BETWEEN " + Period + " GROUP BY m.ModemID ORDER BY m.EncoreModemID", startDate, endDate);

    // Its first two values, @p0 and @p1, are the period.
    private static MemoryStream PeriodReport(string name, string softwareVersion, string sql, params object[] values) =>
        Report(name, Table(sql, values), ("SoftwareVersion", softwareVersion), ("StartDate", values[0]), ("EndDate", values[1]));

    /// <summary>
    /// Has no period, so the header carries only the software version.
    /// </summary>
    public MemoryStream GetCompanyUserReportDetails(string softwareVersion) => Report("CompanyUserReport", Table(
        "SELECT FirstName, LastName, Company.Name AS Company, Role FROM CompanyUser JOIN Person USING (PersonID) JOIN Company USING (CompanyID) ORDER BY LastName"),
        ("SoftwareVersion", softwareVersion));

    /// <summary>
    /// The header's CompanyID column is typed int from the value.
    /// </summary>
    public MemoryStream GetCNAMBillingReport(int companyID) => Report("CNAMBillingReport", Table(
        "SELECT PatientID, FirstName, LastName, BillingDate, Code, Amount FROM CNAMBilling JOIN Patient USING (PatientID) JOIN Person USING (PersonID) WHERE CompanyID = @p0 ORDER BY BillingDate", companyID),
        ("CompanyID", companyID));

    /// <summary>
    /// Built from the given registrations and not from the database. An empty list still gives a
    /// report with an empty Details table.
    /// </summary>
    public MemoryStream GetAIMIntegrationReportDetails(string softwareVersion, IList<PRSRegistrationDetail> regDetails)
    {
        // NHSNumber and Status get the default string column type.
        DataTable details = new DataTable();
        details.Columns.Add("PatientID", typeof(int));
        details.Columns.Add("NHSNumber");
        details.Columns.Add("Status");
        foreach (PRSRegistrationDetail detail in regDetails)
        {
            details.Rows.Add(detail.PatientID, detail.NHSNumber, detail.Status);
        }
        return Report("AIMIntegrationReport", details, ("SoftwareVersion", softwareVersion));
    }

    /// <summary>
    /// No match gives an empty Changes table, not null.
    /// </summary>
    public CCBAuditData GetCCBAuditData(string ccbNumber, string eaInstance) => new CCBAuditData { CCBNumber = ccbNumber, EAInstance = eaInstance, Changes = Table("SELECT ChangeDate, Change FROM CCBAudit WHERE CCBNumber = @p0 AND EAInstance = @p1 ORDER BY ChangeDate", ccbNumber, eaInstance) };

    /// <summary>
    /// Uses the same patient columns as the interaction reports, ordered by ID.
    /// </summary>
    public List<Patient> GetFullPatientDemographics() => Rows<Patient>(RetrieveInteractionReportDataBW.PatientSql + " ORDER BY p.PatientID");
}
