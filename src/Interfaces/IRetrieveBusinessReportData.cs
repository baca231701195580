using Zentevik.Obtedex.ActiveReports.DataContainers.CrossPatient;
using System;
using System.IO;
using System.Collections.Generic;
using Encore.DataContainers.People;
using Encore.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers.CCBAudit;

namespace Encore.ReportsManagement.Contract.Interfaces
{
    /// <summary>
    /// This interface supports retrieving the desired data state.
    /// </summary>
    public interface IRetrieveBusinessReportData
    {
        /// <summary>
        /// Builds a grouping of the office structures.
        /// </summary>
        /// <param name="reportParameters"></param>
        /// <returns>A populated office structure chart.</returns>
        IList<CrossPatientOfficeGroup> BuildCrossPatientGroups(CrossPatientReportSettings reportParameters);

        /// <summary>
        /// This method builds a dictionaryDataTable of Phoned-In Groups
        /// </summary>
        /// <param name="reportParameters">CrossPatientReportSettings containing all of the settings for the report</param>
        /// <returns>dictionary of DataTables of CrossPatient groups</returns>
        IDictionary<int, CrossPatientPhonedInOfficeGroup> BuildCrossPatientPhonedInGroups(
            CrossPatientReportSettings reportParameters);

        /// <summary>
        /// This method fills the MaskReplacementDataClass class with the data for the report 
        /// </summary>
        /// <returns> MaskReplacementDataClass structure containing all fo the relative data</returns>
        Zentevik.Obtedex.ActiveReports.DataContainers.MaskReplacementData GetMaskReplacementData();

        /// <summary>
        /// Retrieves all relevant report data for Dispensing Report.
        /// </summary>
        /// <param name="softwareVersion">Software Version that will be displayed on the report.</param>
        /// <param name="startDate">Start Date of the report period.</param>
        /// <param name="endDate">End Date of the report period.</param>
        /// <param name="offices">List of Offices to include in the report.</param>
        /// <param name="equipmentTypeList">List of equipment types to include in the report.</param>
        /// <param name="currentPrescription">If true, shows current prescription.</param>
        /// <param name="useNHSNumberFeature"></param>
        /// <returns>Dispensing report data.</returns>
        MemoryStream GetDispensingReportDetails(
            string softwareVersion,
            DateTime startDate,
            DateTime endDate,
            List<int> offices,
            List<EquipmentType> equipmentTypeList,
            bool currentPrescription,
            bool useNHSNumberFeature);

        /// <summary>
        /// Retrieves all relevant report data for Modem History Report.
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <param name="startDate"></param>
        /// <param name="officeId"></param>
        /// <param name="endDate"></param>
        /// <param name="modemActive"></param>
        /// <param name="modemAssigned"></param>
        /// <returns></returns>
        MemoryStream GetModemHistoryReportDetails(
            string softwareVersion,
            DateTime startDate,
            int? officeId,
            DateTime endDate,
            bool? modemActive,
            int? modemAssigned);

        /// <summary>
        /// Retrieves all relevant report data for Modem History Report UK support for NHS no
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="encoreModemId"></param>
        /// <returns></returns>
        MemoryStream GetModemHistoryReportDetails(
            string softwareVersion,
            DateTime startDate,
            DateTime endDate,
            string encoreModemId);

        /// <summary>
        /// Retrieves all relevant report data for Modem Usage Report.
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        MemoryStream GetModemUsageReportDetails(
            string softwareVersion,
            DateTime startDate,
            DateTime endDate);

        /// <summary>
        /// Retrieves all relevant report data for Company User Report.
        /// </summary>
        /// <param name="softwareVersion"></param>
        /// <returns></returns>
        MemoryStream GetCompanyUserReportDetails(string softwareVersion);

        /// <summary>
        /// Retrieves all relevant report data for CNAM Billing Report.
        /// </summary>
        /// <param name="companyID"></param>
        /// <returns></returns>
        MemoryStream GetCNAMBillingReport(int companyID);

        /// <summary>
        /// Retrieves all data for the AIM Integration Report.
        /// </summary>
        /// <param name="softwareVersion">The software version to use for the report.</param>
        /// <param name="regDetails">A list of registration details for the report.</param>
        /// <returns></returns>
        MemoryStream GetAIMIntegrationReportDetails(string softwareVersion, IList<PRSRegistrationDetail> regDetails);

        /// <summary>
        /// Retrieves all data for the CCB Audit Report.
        /// </summary>
        /// <param name="ccbNumber"></param>
        /// <param name="eaInstance"></param>
        /// <returns></returns>
        CCBAuditData GetCCBAuditData(string ccbNumber, string eaInstance);

        /// <summary>
        /// Retrieve patient demographics for all patients defined on the system for use in reporting.
        /// </summary>
        /// <returns></returns>
        List<Zentevik.Obtedex.ActiveReports.DataContainers.Patient> GetFullPatientDemographics();
    }
}
