/*
 * Wraps the Versions array, the shape GetSoftwareVersions deserializes JSON into.
 */
namespace Core.Models;

public class SoftwareVersionModels
{
	public SoftwareVersionModel[] Versions { get; set; } = null!;
}
