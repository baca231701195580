namespace Encore.DataContainers;

/// <summary>The kinds of equipment dispensed to a patient.</summary>
public enum EquipmentType
{
    Device,
    Mask,
    Humidifier
}
