/*
 * Holds the PKCE values and the authorization outcome of one OAuth sign-in. It persists them to a
 * file named per title and version, so a second process that receives the redirect can record the
 * code where the waiting process polls for it. The verifier, its challenge and the state value are
 * created on first read.
 */
using System.Text.RegularExpressions;
using Core.Extensions;
using Core.IO;
using Core.Patterns;

namespace Core.Models;

public class OAuthState : DisposableObject
{
	/// <summary>
	/// Title letters and version are part of the name, so different versions keep separate state
	/// files.
	/// </summary>
	private static readonly string StateFileName = AppInfo.GetFileName($"{AppInfo.TitleLetters}-{AppInfo.Version}-OAuthState");

	private string? _pkceCodeChallenge;

	private string? _pkceCodeVerifier;

	private string? _pkceState;

	public string? AuthorizationCode { get; set; }

	public bool AuthorizationDenied { get; set; }

	public static void DeleteFile()
	{
		if (File.Exists(StateFileName))
		{
			Utility.Try(() => File.Delete(StateFileName));
		}
	}

	public bool IsAuthorized
		=> AuthorizationCode != null && !AuthorizationDenied;

	protected override void OnDisposing()
	{
		Revoke();
		DeleteFile();
	}

	public string PkceCodeChallenge
	{
		get
		{
			// Reading the challenge before any verifier exists runs the verifier setter, which
			// fills in both.
			if (_pkceCodeChallenge == null)
			{
				PkceCodeVerifier = null;
			}

			return _pkceCodeChallenge;
		}
		private set => _pkceCodeChallenge = value;
	}

	public string? PkceCodeVerifier
	{
		get
		{
			if (_pkceCodeVerifier == null)
			{
				PkceCodeVerifier = null;
			}

			return _pkceCodeVerifier;
		}
		set
		{
			// A null value, or one not exactly 128 characters long, is replaced with a new
			// 128-character nonce, so the getter's null assignment generates one.
			if (!Utility.StringOrNull(ref value) || value.Length != 128)
			{
				value = Utility.CreateNonce(128);
			}
			_pkceCodeVerifier = value;

			var hash = _pkceCodeVerifier.ToHashBytesEncoded();
			// Makes the encoded hash URL-safe: '+' becomes '-', '/' becomes '_', and trailing '='
			// padding is removed.
			hash = Regex.Replace(hash, @"\+", "-");
			hash = Regex.Replace(hash, @"\/", "_");
			PkceCodeChallenge = Regex.Replace(hash, @"=+$", "");
		}
	}

	public string PkceState
	{
		get
		{
			if (_pkceState == null)
			{
				PkceState = null;
			}

			return _pkceState;
		}
		// Same rule as the verifier, with 32 characters.
		set => _pkceState = Utility.StringOrNull(ref value) && value.Length == 32 ? value : Utility.CreateNonce(32);
	}

	/// <summary>
	/// Reset clears the object back to waiting. Revoke differs by setting denied, which ends the
	/// poll in WaitForAuthorization.
	/// </summary>
	public void Reset()
	{
		AuthorizationCode = null;
		AuthorizationDenied = false;
	}

	/// <summary>
	/// Returns null when the file is missing, and also when reading or parsing it fails inside
	/// Utility.Try.
	/// </summary>
	public static OAuthState? Restore()
	{
		OAuthState? oAuthState = null;

		if (File.Exists(StateFileName))
		{
			Utility.Try(() =>
			{
				oAuthState = Serializer.FromFile<OAuthState>(StateFileName);
			});
		}

		return oAuthState;
	}

	public void Revoke()
	{
		AuthorizationCode = null;
		AuthorizationDenied = true;
	}

	/// <summary>
	/// Overwrites the shared file with the current values, including the PKCE values that Restore
	/// reads back.
	/// </summary>
	public void Save()
	{
		Serializer.ToFile(this, StateFileName);
	}
}
