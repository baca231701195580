/*
 * A plain name record that Row fills from matching Person columns.
 */
namespace Encore.Utilities.DataContainers;

/// <summary>A person's name.</summary>
public class PersonNameDC
{
    public int PersonID { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
}
