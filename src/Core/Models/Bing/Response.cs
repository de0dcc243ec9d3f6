using System.Text.Json.Serialization;

namespace Core.Models.Bing;

/// <summary>
/// Root of the map metadata answer that GetBingMapImage reads.
/// </summary>
public class Response
{
	[JsonPropertyName("resourceSets")]
	public ResourceSet[] ResourceSets { get; set; } = null!;

	[JsonPropertyName("statusCode")]
	public int StatusCode { get; set; }

	[JsonPropertyName("statusDescription")]
	public string StatusDescription { get; set; } = null!;
}
