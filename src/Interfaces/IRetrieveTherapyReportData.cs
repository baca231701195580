using System;
using Zentevik.Obtedex.TherapyDataContainers.PSTD;
using Encore.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers;
using Encore.DataContainers.Prescription;
using Zentevik.Obtedex.TherapyDataContainers.PTD;
using Encore.DataContainers.People;

namespace Encore.ReportsManagement.Contract.Interfaces
{
    /// <summary>
    /// This interface supports retrieving the desired data state.
    /// </summary>
    public interface IRetrieveTherapyReportData
    {
        /// <summary>
        /// Gets the Report Template from the database.
        /// </summary>
        /// <param name="templateID">Template ID</param>
        /// <returns>Report Template data structure</returns>
        ReportTemplate GetReportTemplateByID(int templateID);

        /// <summary>
        /// Calls the method to create a new device rx class from the pstd
        /// </summary>
        /// <param name="pstd"></param>
        /// <param name="patientId"></param>
        /// <returns></returns>
        DeviceRxInteraction GetPrescriptionFromPSTD(PatientSummarizedTherapyData pstd, int patientId);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="patientId"></param>
        /// <param name="patient"></param>
        /// <param name="selectedDate"></param>
        /// <returns></returns>
        WaveformReportSettings GetWaveformReportData(int patientId, Patient patient, DateTime selectedDate);

        /// <summary>
        /// Same as the overload above but takes a PatientSummarizedTherapyDataView, so the caller
        /// picks the view of the summarized data the waveform settings are built from instead of
        /// leaving that choice to the implementation.
        /// </summary>
        WaveformReportSettings GetWaveformReportData(int patientId, Patient patient, DateTime selectedDate, PatientSummarizedTherapyDataView view);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="patientID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="patientID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="includeInActiveDays"></param>
        /// <param name="minimumHours"></param>
        /// <param name="maxDetailDays"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate, bool includeInActiveDays, int minimumHours, int maxDetailDays);

        /// <summary>
        /// Many GetTherapyReportSettings overloads share leading int and DateTime parameters and
        /// differ only in trailing bool and int arguments. An added or removed argument can
        /// therefore silently bind to a different overload. For example, passing (version, id,
        /// patient, start, end, true, 7) matches this one, with true read as
        /// reportComplianceByBlowerTime and 7 as maxDetailDays, not as includeInActiveDays and
        /// minimumHours.
        /// </summary>
        TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool reportComplianceByBlowerTime, int maxDetailDays);
        /// <summary>
        /// Adds only the NHS number flag to the overload above; every other parameter keeps the
        /// same position, so existing call sites can append the flag without reordering.
        /// </summary>
        TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool reportComplianceByBlowerTime, int maxDetailDays, bool useUKFeatureNHSNumber);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <param name="patientID"></param>
        /// <param name="patient"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="includeInActiveDays"></param>
        /// <param name="minimumHours"></param>
        /// <param name="reportComplianceByBlowerTime"></param>
        /// <param name="maxDetailDays"></param>
        /// <param name="useUKFeatureNHSNumber"></param>
        /// <returns>Therapy report details.</returns>
        TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool includeInActiveDays, int minimumHours, bool reportComplianceByBlowerTime, int maxDetailDays, bool useUKFeatureNHSNumber);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <param name="interactionID"></param>
        /// <param name="patient"></param>
        /// <param name="reportComplianceByBlowerTime"></param>
        /// <param name="maxDetailDays"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int interactionID, Patient patient, bool reportComplianceByBlowerTime, int maxDetailDays);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <param name="patientID"></param>
        /// <param name="patient"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="IncludeInActiveDays"></param>
        /// <param name="minimumHours"></param>
        /// <param name="reportComplianceByBlowerTime"></param>
        /// <param name="maxDetailDays"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int patientID, Patient patient, DateTime startDate, DateTime endDate, bool IncludeInActiveDays, int minimumHours, bool reportComplianceByBlowerTime, int maxDetailDays);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="softwareVersion">SoftwareVersion</param>
        /// <param name="refPatientId">RefPatientID</param>
        /// <param name="data"></param>
        /// <param name="referralPatient"></param>
        /// <param name="tzOffset"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(string softwareVersion, int refPatientId, byte[] data, ReferralPatient referralPatient, double tzOffset);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD from the Rolled up PTD
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <param name="ptd"></param>
        /// <param name="view"></param>
        /// <param name="deviceData"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="reportParams"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(string softwareVersion, PatientTherapyDeviceData ptd, PatientSummarizedTherapyDataView view, DeviceData deviceData, DateTime startDate, DateTime endDate, TherapyDataReportParameters reportParams);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="patientID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="IncludeInActiveDays"></param>
        /// <param name="minimumHours"></param>
        /// <param name="reportComplianceByBlowerTime"></param>
        /// <param name="maxDetailDays"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate, bool IncludeInActiveDays, int minimumHours, bool reportComplianceByBlowerTime, int maxDetailDays);

        /// <summary>
        /// Calls the method to build the therapy report settings from the PSTD
        /// </summary>
        /// <param name="patientID"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="includeInActiveDays"></param>
        /// <param name="reportComplianceByBlowerTime"></param>
        /// <param name="maxDetailDays"></param>
        /// <returns></returns>
        TherapyReportSettings GetTherapyReportSettings(int patientID, DateTime startDate, DateTime endDate, bool includeInActiveDays, bool reportComplianceByBlowerTime, int maxDetailDays);

        /// <summary>
        /// This methods returns a Tuple for StartDate, EndDate, and FQPass if a DownloadReporting record is associated with a given
        /// interactionId.  default(Tuple) is returned if no record is found for the interacionId.
        /// </summary>
        /// <param name="interactionId">interaction id used in retreiving a download reporting record from the database</param>
        /// <returns>Tuple containing StartDate, EndDate, and FQPass</returns>
        Tuple<System.DateTime, System.DateTime, bool> GetDownloadEndpointsByInteractionId(int interactionId);

        /// <summary>
        /// Gets the ID of the current template to be used for a given therapy device type
        /// </summary>
        /// <param name="patientID">ID of the patient</param>
        /// <param name="reportType">The Therapy Device the Templates is to be used on</param>
        /// <returns> Returns the ID of the Default_template.  The method may also create a new
        /// Template if a new flow generator type was found within the therapy record.</returns>
        int GetTemplateIDNumber(int patientID, TherapyDataReportType reportType);

        /// <summary>
        /// Calls the method to build the default SummView templates on the fly
        /// </summary>
        /// <param name="templateID">ID of the old template</param>
        /// <param name="spans">spans within the therapy data</param>
        /// <returns></returns>
        int HandleVentTemplates(int templateID, System.Collections.Generic.SortedList<System.DateTime, DataModeSourceSpan> spans);
    }
}
