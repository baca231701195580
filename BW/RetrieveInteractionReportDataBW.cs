/*
 * Each getter reads one record by interaction, patient or other ID and maps it by column name onto
 * a container through Row. A missing record gives null. Questionnaire getters go through
 * Responses, which adds the interaction's question-and-answer rows to the found record. Getters
 * whose data is a list of rows use NonEmpty, so an empty result becomes null rather than an empty
 * container. PatientSql is shared with the business and therapy readers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Encore.DataContainers;
using Encore.ReportsManagement.Contract.Interfaces;
using Encore.Utilities.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers;
using Zentevik.Obtedex.ActiveReports.DataContainers.PatientMessages;
using Zentevik.Obtedex.ActiveReports.DataContainers.Questionnaires;
using static Encore.ReportsManagement.BW.Database;

namespace Encore.ReportsManagement.BW;

/// <summary>
/// Reads the data of the interaction reports from the database; a missing record gives null.
/// </summary>
public class RetrieveInteractionReportDataBW : IRetrieveInteractionReportData
{
    /// <summary>
    /// Callers append WHERE or ORDER BY clauses using the alias p. The selected column names match
    /// the Patient properties that Row fills.
    /// </summary>
    internal const string PatientSql = "SELECT p.PatientID, FirstName, LastName, DateOfBirth, NHSNumber FROM Patient p JOIN Person USING (PersonID)";

    /// <summary>
    /// Both the ID and the type must match, so an ID of another interaction type gives null.
    /// </summary>
    private static T Interaction<T>(int interactionId, string interactionType) where T : new() =>
        Row<T>("SELECT * FROM Interaction WHERE InteractionID = @p0 AND InteractionType = @p1", interactionId, interactionType);

    /// <summary>
    /// The dynamic assignment needs T to have a settable Responses property, or it throws at run
    /// time. The responses are ordered by Sort and read only when the interaction exists.
    /// </summary>
    private static T Responses<T>(int interactionId, string interactionType) where T : new()
    {
        T data = Interaction<T>(interactionId, interactionType);
        if (data != null)
        {
            ((dynamic)data).Responses = Table("SELECT Question, Answer FROM Response WHERE InteractionID = @p0 ORDER BY Sort", interactionId);
        }
        return data;
    }

    /// <summary>
    /// Turns zero rows into null so that callers can return null for "nothing recorded".
    /// </summary>
    private static DataTable NonEmpty(DataTable table) => table.Rows.Count > 0 ? table : null;

    public PatientActivationData GetPatientActivationData(int interactionId) => Interaction<PatientActivationData>(interactionId, "PatientActivation");

    public PatientDeactivationData GetPatientDeactivationData(int interactionId) => Interaction<PatientDeactivationData>(interactionId, "PatientDeactivation");

    /// <summary>
    /// The enum is compared by its name.
    /// </summary>
    public EquipmentInteraction GetEquipmentInteraction(int interactionId, int patientId, EquipmentType interactionType) =>
        Row<EquipmentInteraction>("SELECT * FROM Equipment WHERE InteractionID = @p0 AND PatientID = @p1 AND EquipmentType = @p2", interactionId, patientId, interactionType.ToString());

    public PatientContactInteraction GetPatientContacts(int patientId, int interactionId) =>
        NonEmpty(Table("SELECT Name, Phone FROM Contact WHERE PatientID = @p0 AND InteractionID = @p1", patientId, interactionId)) is DataTable contacts
            ? new PatientContactInteraction { Contacts = contacts } : null;

    public DeviceRxInteraction GetDeviceRxInteraction(int interactionId, int patientId) =>
        Row<DeviceRxInteraction>("SELECT * FROM DeviceRx WHERE InteractionID = @p0 AND PatientID = @p1", interactionId, patientId);

    public HL7OrderData GetHL7OrderByOrderID(int orderId) => Row<HL7OrderData>("SELECT * FROM HL7Order WHERE HL7OrderID = @p0", orderId);

    public HL7OrderData GetHL7OrderByInteractionID(int interactionId) => Row<HL7OrderData>("SELECT * FROM HL7Order WHERE InteractionID = @p0", interactionId);

    /// <summary>
    /// Selects messages left at this interaction. The cleared variant below reads the same table
    /// through ClearedInteractionID.
    /// </summary>
    public PatientMessagesData GetPatientMessagesData(int interactionId) =>
        NonEmpty(Table("SELECT Message FROM PatientMessage WHERE InteractionID = @p0", interactionId)) is DataTable messages ? new PatientMessagesData { Messages = messages } : null;

    public PatientMessagesClearedData GetPatientMessagesClearedData(int interactionId) =>
        NonEmpty(Table("SELECT Message FROM PatientMessage WHERE ClearedInteractionID = @p0", interactionId)) is DataTable messages ? new PatientMessagesClearedData { Messages = messages } : null;

    public ESSQuestionnaireData GetESSQuestionnaires(int interactionId) => Responses<ESSQuestionnaireData>(interactionId, "ESSQuestionnaire");

    public ShortFOSQQuestionnaireData GetShortFOSQQuestionnaires(int interactionId) => Responses<ShortFOSQQuestionnaireData>(interactionId, "ShortFOSQQuestionnaire");

    public FOSQQuestionnaireData GetFOSQQuestionnaires(int interactionId) => Responses<FOSQQuestionnaireData>(interactionId, "FOSQQuestionnaire");

    public FollowUpQuestionnaireData GetFollowUpQuestionnaires(int interactionId) => Responses<FollowUpQuestionnaireData>(interactionId, "FollowUpQuestionnaire");

    public PhonedInComplianceData GetPhonedInComplianceDataByInteractionID(int interactionId) => Responses<PhonedInComplianceData>(interactionId, "PhonedInCompliance");

    /// <summary>
    /// A given patient is used as is. Otherwise it is read by patientId, and a missing patient
    /// gives null. The interactions are always read by patientId.
    /// </summary>
    public PatientHistoryData GetPatientHistoryData(int patientId, bool useNHS, Patient patient)
    {
        patient = patient ?? GetPatientData(patientId);
        return patient == null ? null : new PatientHistoryData
        {
            Patient = patient,
            Identifier = useNHS ? patient.NHSNumber : patient.PatientID.ToString(),
            Interactions = Table("SELECT * FROM Interaction WHERE PatientID = @p0 ORDER BY InteractionDate", patientId)
        };
    }

    public CustomQuestionnaireInteractionData GetBlankCustomQuestionaire(int questionnaireId)
    {
        // Selects only the questionnaire's name, so a missing questionnaire gives null and no
        // questions are read.
        CustomQuestionnaireInteractionData data = Row<CustomQuestionnaireInteractionData>("SELECT Name FROM CustomQuestionnaire WHERE CustomQuestionnaireID = @p0", questionnaireId);
        if (data != null)
        {
            // Answer is NULL in every row, which gives a blank questionnaire with its questions in
            // Sort order.
            data.Responses = Table("SELECT Question, NULL AS Answer FROM CustomQuestion WHERE CustomQuestionnaireID = @p0 ORDER BY Sort", questionnaireId);
        }
        return data;
    }

    public CustomQuestionnaireInteractionData GetCustomQuestionaire(int interactionId) => Responses<CustomQuestionnaireInteractionData>(interactionId, "CustomQuestionnaire");

    public PerformanceCheckData GetPerformanceCheckInteractionData(int interactionId, int patientId) =>
        Row<PerformanceCheckData>("SELECT * FROM PerformanceCheck WHERE InteractionID = @p0 AND PatientID = @p1", interactionId, patientId);

    public ComplianceVICData GetComplianceVicDataByInteractionID(int interactionId) => Responses<ComplianceVICData>(interactionId, "ComplianceVIC");

    public ComplianceVIC90Data GetComplianceVic90DataByInteractionID(int interactionId) => Responses<ComplianceVIC90Data>(interactionId, "ComplianceVIC90");

    public IList<ComplianceVIC90Data> GetComplianceVIC90DataCurrentAndPreviousByInteraction(int patientId, int interactionId)
    {
        // Finds the same patient's latest ComplianceVIC90 interaction dated strictly before the
        // given one. If the given interaction does not exist, the subquery is NULL, the comparison
        // fails and no previous interaction is found.
        object previousId = Scalar(
            "SELECT InteractionID FROM Interaction WHERE PatientID = @p0 AND InteractionType = 'ComplianceVIC90' AND InteractionDate < (SELECT InteractionDate FROM Interaction WHERE InteractionID = @p1) ORDER BY InteractionDate DESC LIMIT 1",
            patientId, interactionId);
        // Convert.ToInt32 is needed because SQLite returns integers as Int64.
        ComplianceVIC90Data previous = previousId == null ? null : GetComplianceVic90DataByInteractionID(Convert.ToInt32(previousId));
        // The list holds the current interaction first and the previous one second, with missing
        // ones dropped, so it has 0, 1 or 2 items.
        return new[] { GetComplianceVic90DataByInteractionID(interactionId), previous }.Where(data => data != null).ToList();
    }

    public PersonNameDC GetPersonName(int personId) => Row<PersonNameDC>("SELECT * FROM Person WHERE PersonID = @p0", personId);

    public Patient GetPatientData(int patientId) => Row<Patient>(PatientSql + " WHERE p.PatientID = @p0", patientId);
}
