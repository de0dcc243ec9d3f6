using System.Reflection;
using Core.Extensions;

namespace Core;

/// <summary>
/// Title and version of the running program, read from its assembly.
/// </summary>
public static class AppInfo
{
    private static Assembly Assembly => Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

    /// <summary>
    /// The full path of a data file of the program, in the user's application data folder, so two
    /// runs of the program share it.
    /// </summary>
    public static string GetFileName(string name)
    {
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), TitleLetters);
        Directory.CreateDirectory(folder);
        return Path.Combine(folder, name);
    }

    public static string Title { get; } = Assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? Assembly.GetName().Name;

    public static string TitleLetters { get; } = Title.GetLetters() ?? Constants.NA;

    public static Version Version { get; } = Assembly.GetName().Version;
}
