/*
 * Describes one software release entry as read from the versions JSON; the properties are plain
 * data without validation.
 */
namespace Core.Models;

public class SoftwareVersionModel
{
	public DateTime Date { get; set; }

	public string DownloadUrl { get; set; } = null!;

	public string Notes { get; set; } = null!;

	public string[] NoteItems { get; set; } = null!;

	public uint Number { get; set; }

	public bool PreRelease { get; set; }

	public uint Size { get; set; }
}
