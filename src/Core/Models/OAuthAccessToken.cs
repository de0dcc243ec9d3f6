/*
 * Holds an OAuth token response read from JSON. Setting Scope also splits it on spaces into
 * Scopes, which HasScope and CheckScope search case-insensitively.
 */
using System.Text.Json.Serialization;
using Core.Exceptions;
using Core.Extensions;

namespace Core.Models;

public class OAuthAccessToken
{
	private string? _scope;

	[JsonPropertyName("access_token")]
	public string? AccessToken { get; set; }

	/// <summary>
	/// Throws for the first required scope not granted. When no scopes were granted at all, it
	/// throws with "ALL" before checking any.
	/// </summary>
	public void CheckScope(IEnumerable<string> required)
	{
		if (Scopes == null)
		{
			throw new OAuthScopeNotAuthorizedException("ALL");
		}
		required.Enum(scope =>
		{
			if (!HasScope(scope))
			{
				throw new OAuthScopeNotAuthorizedException(scope);
			}
		});
	}

	[JsonPropertyName("expires_in")]
	public uint ExpiresInSeconds { get; set; }

	public bool HasScope(string scope)
		=> Scopes != null && Scopes.Contains(scope, StringComparer.OrdinalIgnoreCase);

	[JsonPropertyName("refresh_token")]
	public string? RefreshToken { get; set; }

	[JsonPropertyName("scope")]
	public string? Scope
	{
		get => _scope;
		set
		{
			_scope = value;
			if (Utility.StringOrNull(ref _scope))
			{
				// For example, "read  write" gives ["read", "write"]; the empty entry from the
				// doubled space is dropped.
				Scopes = new List<string>(_scope.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			else
			{
				Scopes = null;
			}
		}
	}

	public IReadOnlyList<string> Scopes { get; private set; } = null!;

	[JsonPropertyName("token_type")]
	public string? TokenType { get; set; }

	[JsonPropertyName("user_id")]
	public string? UserID { get; set; }
}
