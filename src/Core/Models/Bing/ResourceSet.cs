/*
 * Maps one Bing resource set; GetBingMapImage reads only the first entry of Resources.
 */
using System.Text.Json.Serialization;

namespace Core.Models.Bing;

public class ResourceSet
{
	[JsonPropertyName("estimatedTotal")]
	public long EstimatedTotal { get; set; }

	[JsonPropertyName("resources")]
	public Resource[] Resources { get; set; } = null!;
}
