/*
 * Enums for drawing orientation, library special folders and vehicle involvement. Special-folder
 * members are matched against library folder names, with None as the fallback.
 */
using Core.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace CrashDraw
{
    public enum DrawingOrientations
    {
        None,
        North,
        South,
        East,
        West
    }

    public enum ImageLibrarySpecialFolders
    {
        None,
        Roads,
        Vehicles
    }

    public enum VehicleInvolvements
    {
        HitAndRun,
        Involved,
        Witness
    }
}
