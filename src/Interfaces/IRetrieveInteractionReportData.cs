using Zentevik.Obtedex.ActiveReports.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers.PatientMessages;
using Encore.Utilities.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers.Questionnaires;

namespace Encore.ReportsManagement.Contract.Interfaces
{
    /// <summary>
    /// This interface supports retrieving the desired data state.
    /// </summary>
    public interface IRetrieveInteractionReportData
    {
        /// <summary>
        /// Gets the Patient Activation data from the database for the reportm using the interaction
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>Patient Activation data</returns>
        PatientActivationData GetPatientActivationData(int interactionId);

        /// <summary>
        /// Gets the Patient Deactivation data from the database for the report using the interaction
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>Patient Deactivation data</returns>
        PatientDeactivationData GetPatientDeactivationData(int interactionId);

        /// <summary>
        /// Gets the Equipment Interaction data from the database for the report using the interaction
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <param name="patientId">Patient ID</param>
        /// <param name="interactionType">Equipment Type</param>
        /// <returns>Equipment Interaction data</returns>
        EquipmentInteraction GetEquipmentInteraction(int interactionId, int patientId, Encore.DataContainers.EquipmentType interactionType);

        /// <summary>
        /// Gets the Patient Contacts data from the database for the report using the interaction
        /// </summary>
        /// <param name="patientId">Patient ID</param>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>Patient Contacts data</returns>
        PatientContactInteraction GetPatientContacts(int patientId, int interactionId);

        /// <summary>
        /// Gets the Device Rx Change data from the database for the report using the interaction
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <param name="patientId">Patient ID</param>
        /// <returns></returns>
        DeviceRxInteraction GetDeviceRxInteraction(int interactionId, int patientId);

        /// <summary>
        /// Gets the HL7 data from the database for the report using the orderID
        /// </summary>
        /// <param name="orderId">HL7 Order DB ID</param>
        /// <returns>HL7 data</returns>
        HL7OrderData GetHL7OrderByOrderID(int orderId);

        /// <summary>
        /// Gets the HL7 data from the database for the report and interaction
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>HL7 data</returns>
        HL7OrderData GetHL7OrderByInteractionID(int interactionId);

        /// <summary>
        /// Gets the patient messages data associated with an interaction ID
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>Patient Messages data</returns>
        PatientMessagesData GetPatientMessagesData(int interactionId);

        /// <summary>
        /// Gets the patient messages data associated with an interaction ID
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>Patient Messages Cleared data</returns>
        PatientMessagesClearedData GetPatientMessagesClearedData(int interactionId);

        /// <summary>
        /// Gets the ESS Questionnaires data associated with an interaction ID
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>ESS Questionnaires data</returns>
        ESSQuestionnaireData GetESSQuestionnaires(int interactionId);

        /// <summary>
        /// Gets the Short FOSQ Questionnaires data associated with an interaction ID
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>Short FOSQ Questionnaires data</returns>
        ShortFOSQQuestionnaireData GetShortFOSQQuestionnaires(int interactionId);

        /// <summary>
        /// Gets the FOSQ Questionnaires data associated with an interaction ID
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>FOSQ Questionnaires data</returns>
        FOSQQuestionnaireData GetFOSQQuestionnaires(int interactionId);

        /// <summary>
        /// Gets the Follow-Up Questionnaires data associated with an interaction ID
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <returns>Follow-Up Questionnaires data</returns>
        FollowUpQuestionnaireData GetFollowUpQuestionnaires(int interactionId);

        /// <summary>
        /// This method gets all of the phoned in compliance data responses for a particular InteractionID
        /// </summary>
        /// <param name="interactionId">Interaction ID</param>
        /// <returns>Phoned In Compliance - DataTable</returns>
        PhonedInComplianceData GetPhonedInComplianceDataByInteractionID(int interactionId);

        /// <summary>
        /// This method build the patient history data
        ///  </summary>
        /// <param name="patientId">PatientID</param>
        /// <param name="useNHS"></param>
        /// <param name="patient"></param>
        /// <returns> PatientHistoryData structure</returns>
        PatientHistoryData GetPatientHistoryData(int patientId, bool useNHS, Patient patient);

        /// <summary>
        ///  This method retrieves a blank Custom Questionnaire
        ///  </summary>
        /// <param name="questionnaireId"></param>
        /// <returns> A completed CustomQuestionairesInteractionDataClass structure</returns>
        CustomQuestionnaireInteractionData GetBlankCustomQuestionaire(int questionnaireId);

        /// <summary>
        /// This method retrieves a completed Custom Questionnaire
        ///  </summary>
        /// <param name="interactionId">InteractionId</param>
        /// <returns> A completed CustomQuestionairesInteractionDataClass structure</returns>
        CustomQuestionnaireInteractionData GetCustomQuestionaire(int interactionId);

        /// <summary>
        /// Gets the PC data from the database for the report using the interaction
        /// </summary>
        /// <param name="interactionId">Patient Interaction ID</param>
        /// <param name="patientId">Patient ID</param>
        /// <returns>PC data</returns>
        PerformanceCheckData GetPerformanceCheckInteractionData(int interactionId, int patientId);

        /// <summary>
        /// This method gets all of the question and answer pairs for a Compliance VIC report
        /// </summary>
        /// <param name="interactionId">Interaction ID</param>
        /// <returns>Compliance VIC - DataTable</returns>
        ComplianceVICData GetComplianceVicDataByInteractionID(int interactionId);

        /// <summary>
        /// This method gets all of the question and answer pairs for a Compliance VIC 90 report
        /// </summary>
        /// <param name="interactionId">Interaction ID</param>
        /// <returns>Compliance VIC 90 - DataTable</returns>
        ComplianceVIC90Data GetComplianceVic90DataByInteractionID(int interactionId);

        /// <summary>
        /// Returns a list rather than a single record, unlike
        /// GetComplianceVic90DataByInteractionID. Both patientId and interactionId are needed
        /// because earlier VIC 90 data is looked up for the same patient relative to this
        /// interaction. The parameter order puts patientId first, which is the reverse of
        /// GetDeviceRxInteraction and GetPerformanceCheckInteractionData, so check positional
        /// arguments when calling.
        /// </summary>
        System.Collections.Generic.IList<ComplianceVIC90Data> GetComplianceVIC90DataCurrentAndPreviousByInteraction(
            int patientId, int interactionId);

        /// <summary>
        /// This method gets the person traits for person ID.
        /// </summary>
        /// <param name="personId">PersonID</param>
        /// <returns> PersonName Class</returns>
        PersonNameDC GetPersonName(int personId);

        /// <summary>
        /// Gets Patient Demographics
        /// </summary>
        /// <param name="patientId">Patient ID</param>
        /// <returns>Patient Demographics structure</returns>
        Patient GetPatientData(int patientId);
    }
}
