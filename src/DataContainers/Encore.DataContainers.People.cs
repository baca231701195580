using System;

namespace Encore.DataContainers.People;

/// <summary>A patient's registration, shown on the AIM integration report.</summary>
public class PRSRegistrationDetail
{
    public int PatientID { get; set; }
    public string NHSNumber { get; set; }
    public string Status { get; set; }
}

/// <summary>A referred patient, whose therapy data comes with the referral.</summary>
public class ReferralPatient
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime DateOfBirth { get; set; }
}
