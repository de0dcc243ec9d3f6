using System.ComponentModel;
using System.Configuration;

namespace Core;

public static class Constants
{
    public const double CirclularDegrees = 360d;
    public const string DegreeSymbol = "°";
    public const double FeetInAMile = 5280d;
    public const string MinuteSymbol = "'";
    public const double MinutesPerDegree = 60d;
    public const string NA = "N/A";
    public const double SecondsPerDegree = 3600d;
    public const double SecondsPerHour = 3600d;
    public const double SecondsPerMinute = 60d;

    /// <summary>
    /// False only while a designer hosts the controls.
    /// </summary>
    public static bool IsRunMode => LicenseManager.UsageMode != LicenseUsageMode.Designtime;

    /// <summary>
    /// The web site's address, from the WebUrl setting of the program's .config file.
    /// </summary>
    public static string WebUrl => ConfigurationManager.AppSettings["WebUrl"];
}
