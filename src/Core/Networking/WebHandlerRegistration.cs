/*
 * Registers and removes a custom URL scheme in the current user's registry, so the shell starts
 * this executable with the full link as its first argument; OAuthAuthorizer builds its redirect
 * address from Protocol. Registration writes the scheme key, its icon and its open command under
 * SOFTWARE\Classes, and repeats them under Wow6432Node when the machine has that node. The helpers
 * format the key path and report success as a bool instead of throwing.
 */
using Core.Extensions;
using Microsoft.Win32;

namespace Core.Networking;

public static class WebHandlerRegistration
{
	private static readonly string Protocol32 = "SOFTWARE\\Classes\\" + ProtocolName;
	private static readonly string Protocol64 = "SOFTWARE\\Wow6432Node\\Classes\\" + ProtocolName;

	/// <summary>
	/// True when HKLM\SOFTWARE\Wow6432Node can be opened; the empty callback means only the key's
	/// existence is tested.
	/// </summary>
	private static bool Is64Bit
		=> ReadRegistrySubKey(key => { }, Registry.LocalMachine, "SOFTWARE\\Wow6432Node");

	public static string Protocol => ProtocolName + "://";

	public static string ProtocolName => AppInfo.TitleLetters.ToLower();

	private static bool ReadRegistrySubKey(Action<RegistryKey> callback, RegistryKey root, string format, params object[] parms)
	{
		bool success = false;

		// Format arguments fill in the path, so "{0}\DefaultIcon" with Protocol32 becomes the
		// DefaultIcon key under that scheme key.
		if (parms is { Length: > 0 })
		{
			format = string.Format(format, parms);
		}
		Utility.Try(() =>
		{
			// success is set only after the callback returns, so a throw from the open or the
			// callback leaves it false.
			if (root.OpenSubKey(format) is RegistryKey key)
			{
				callback.Invoke(key);
				key.Close();
				success = true;
			}
		});

		return success;
	}

	/// <summary>
	/// The &amp;&amp; chain stops at the first failed write, and the later keys are then not
	/// written.
	/// </summary>
	private static bool RegisterWebHandler(string exePath, RegistryKey root, string protocolKey)
	{
		return WriteRegistrySubKey(key =>
		   {
			   // The empty "URL Protocol" value is what marks the key as a URL scheme for the
			   // shell.
			   key.SetValue("", "URL:" + AppInfo.Title + " Launch Protocol");
			   key.SetValue("URL Protocol", "");
		   }, root, protocolKey)
		   && WriteRegistrySubKey(key =>
			  {
				  // ",0" selects the executable's first icon resource.
				  key.SetValue("", exePath + ",0");
			  }, root, "{0}\\DefaultIcon", protocolKey)
		   && WriteRegistrySubKey(key =>
			  {
				  // The quoted path may hold spaces; "%1" passes the whole link, quoted, as the first
				  // command-line argument.
				  key.SetValue("", "\"" + exePath + "\" \"%1\"");
			  }, root, "{0}\\shell\\open\\command", protocolKey);
	}

	public static bool RegisterWebHandler()
	{
		string exePath = Utility.GetApplicationExePath();
		var success = RegisterWebHandler(exePath, Registry.CurrentUser, Protocol32);

		// The Wow6432Node copy is written only if the first registration succeeded.
		if (success && Is64Bit)
		{
			success = RegisterWebHandler(exePath, Registry.CurrentUser, Protocol64);
		}

		return success;
	}

	private static bool UnregisterWebHandler(RegistryKey root, string protocolKey)
	{
		var success = false;
		bool exists = false;

		// Deletes only an existing key, so a missing scheme reports false and the public method
		// then skips the Wow6432Node copy.
		ReadRegistrySubKey(key => exists = true, root, protocolKey);
		if (exists)
		{
			success = Utility.Try(() => root.DeleteSubKeyTree(protocolKey)) == null;
		}

		return success;
	}

	public static bool UnregisterWebHandler()
	{
		var success = UnregisterWebHandler(Registry.CurrentUser, Protocol32);

		if (success && Is64Bit)
		{
			success = UnregisterWebHandler(Registry.CurrentUser, Protocol64);
		}

		return success;
	}

	private static bool WriteRegistrySubKey(Action<RegistryKey> callback, RegistryKey root, string format, params object[] parms)
	{
		if (parms is { Length: > 0 })
		{
			format = string.Format(format, parms);
		}

		// Success means Utility.Try returned null. CreateSubKey also opens a key that already
		// exists, so registering again overwrites the values.
		return Utility.Try(() =>
		{
			if (root.CreateSubKey(format) is RegistryKey key)
			{
				callback.Invoke(key);
				key.Close();
			}
		}) == null;
	}
}
