/*
 * Runs an OAuth authorization-code sign-in with PKCE through the system browser and a custom URL
 * scheme. The waiting process calls RequestAuthorization and then WaitForAuthorization, which
 * saves State to a shared file and polls it. The process started for the redirect calls
 * AuthorizeFromUri, which records the code or a denial in that file. RequestAccess then trades the
 * code and the verifier for an access token and checks the granted scopes.
 */
using System.Collections.Generic;
using Core.Exceptions;
using Core.Extensions;
using Core.Models;
using Core.Patterns;

namespace Core.Networking
{
	public class OAuthAuthorizer : DisposableObject
	{
		public OAuthAuthorizer(string baseAuthorizationUrl, Uri accessUri, IEnumerable<string> requiredScopes)
		{
			// baseAuthorizationUrl must already contain a query string, since each addition starts
			// with '&'. Scopes are joined with '+', so read and write give scope=read+write.
			BaseAuthorizationUrl = $"{baseAuthorizationUrl}&scope={requiredScopes.ToSeparatedString("+")}&code_challenge_method=S256&redirect_uri={LocalRedirectUrl.UrlEncode()}";
			AccessUri = accessUri;
			RequiredScopes = requiredScopes;
		}

		public OAuthAccessToken AccessToken { get; private set; }

		private Uri AccessUri { get; }

		/// <summary>
		/// Runs in the redirect process. A state mismatch or an empty code saves a denial, which
		/// ends the other process's wait. When there is no state file, nothing is written.
		/// </summary>
		public static void Authorize(string pkceState, string authorizationCode)
		{
			OAuthState current = OAuthState.Restore();

			if (current != null)
			{
				// The state value must come back unchanged, which ties the code to the request the
				// waiting process started.
				if (pkceState == current.PkceState && Utility.StringOrNull(ref authorizationCode))
				{
					current.AuthorizationCode = authorizationCode;
					current.AuthorizationDenied = false;
				}
				else
				{
					current.Revoke();
				}
				current.Save();
			}
		}

		public static void AuthorizeFromQueryString(string queryString)
		{
			if (Utility.StringOrNull(ref queryString))
			{
				var queryParameterCollection = System.Web.HttpUtility.ParseQueryString(queryString);

				// Missing parameters come back as null and fall into the denial branch.
				Authorize(queryParameterCollection["state"], queryParameterCollection["code"]);
			}
			else
			{
				// An empty query still records a denial, so the waiting loop stops.
				Authorize(null, null);
			}
		}

		public static void AuthorizeFromUri(Uri uri)
		{
			// A null Uri passes on as a null query, which also records a denial.
			AuthorizeFromQueryString(uri?.Query);
		}

		private string BaseAuthorizationUrl { get; }

		public static string LocalRedirectUrl => WebHandlerRegistration.Protocol + "authorization";

		protected override void OnDisposing()
		{
			State.Dispose();
		}

		public void RequestAccess(bool checkGrantedScopes = true)
		{
			var requestor = new WebRequestor(AccessUri);

			// The verifier must be the one whose challenge went into the authorization URL; the
			// same State instance supplies both.
			requestor.PostContentFromParms("code", State.AuthorizationCode, "grant_type", "authorization_code", "redirect_uri", LocalRedirectUrl, "code_verifier", State.PkceCodeVerifier);
			// Handlers can adjust the requestor before the token request is sent.
			RequestingAccess?.Invoke(requestor);
			AccessToken = requestor.GetOAuthAccessToken();
			if (AccessToken == null)
			{
				// Prefers the requestor's recorded network or parse error over the generic
				// message.
				throw requestor.Exception ?? new AppException("Unable to get OAuth access tokens.");
			}
			if (checkGrantedScopes)
			{
				AccessToken.CheckScope(RequiredScopes);
			}
		}

		public event Action<WebRequestor>? RequestingAccess;

		public void RequestAuthorization()
		{
			// Reading the challenge and state here creates them if needed, fixing the values that
			// RequestAccess and WaitForAuthorization use later.
			new WebRequestor(new Uri(BaseAuthorizationUrl + "&code_challenge=" + State.PkceCodeChallenge + "&state=" + State.PkceState)).LaunchBrowser();
		}

		public IEnumerable<string> RequiredScopes { get; }

		public OAuthState State { get; } = new();

		public bool WaitForAuthorization(Func<bool> keepGoingCallback)
		{
			// An existing code skips the wait. Otherwise the outcome is cleared and saved, so the
			// redirect process finds this state value in the file.
			if (!State.IsAuthorized)
			{
				State.Reset();
				State.Save();

				bool waiting = true;

				while (waiting)
				{
					// Null while the file can't be read, as during the other instance's save; the
					// next poll reads it again.
					OAuthState? current = OAuthState.Restore();

					if (current is { IsAuthorized: true })
					{
						// A code saved for a different state value is treated as denied and not
						// taken.
						State.AuthorizationDenied = State.PkceState != current.PkceState;
						if (!State.AuthorizationDenied)
						{
							State.AuthorizationCode = current.AuthorizationCode;
						}
						waiting = false;
					}
					else if (current is { AuthorizationDenied: true })
					{
						waiting = false;
					}

					if (waiting)
					{
						// The callback is asked only while still waiting. Returning false stops
						// the loop with no outcome, leaving State unauthorized.
						waiting = keepGoingCallback();
					}

					if (waiting)
					{
						// Polls four times a second.
						Thread.Sleep(250);
					}
				}

				// The file is removed whatever the outcome, so a later redirect finds no state and
				// writes nothing.
				OAuthState.DeleteFile();
			}

			return State.IsAuthorized;
		}
	}
}
