#:project ../BW/Encore.ReportsManagement.csproj
#:property PublishAot=false
// Stands in for a business area that calls this one: prints what the services read from the ENCORE_REPORTS_DB database.
using Encore.ReportsManagement.Contract.Factories;
using Encore.ReportsManagement.Contract.Interfaces;

foreach (var patient in ReportsManagementFactory.GetObject<IRetrieveBusinessReportData>().GetFullPatientDemographics())
{
    var report = ReportsManagementFactory.GetObject<IRetrieveTherapyReportData>().GetTherapyReportSettings(patient.PatientID, DateTime.Today.AddDays(-30), DateTime.Today);
    Console.WriteLine($"{patient.FirstName} {patient.LastName}: {report.DaysUsed} of {report.DaysInPeriod} days used, {report.CompliancePercent:0}% compliant");
}
