/*
 * Maps one Bing resource entry; GetBingMapImage requires BoundingBox to hold exactly four numbers.
 */
using System.Text.Json.Serialization;

namespace Core.Models.Bing;

public class Resource
{
	[JsonPropertyName("bbox")]
	public double[] BoundingBox { get; set; } = null!;

	[JsonPropertyName("__type")]
	public string Type { get; set; } = null!;
}
