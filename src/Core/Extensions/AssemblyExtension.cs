/*
 * Finds where an assembly lives on disk and creates singletons for attributed types through
 * reflection. Both methods accept a null assembly and substitute a default one.
 */
using System;
using System.Reflection;
using Core.Patterns;

namespace Core.Extensions
{
  public static class AssemblyExtension
  {
    public static string GetPath(this Assembly assembly, bool pathOnly = true)
    {
      assembly ??= Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
      string assemblyPath = new System.Uri(assembly.Location).LocalPath;
      // The non-short-circuit & always runs StringOrNull; the file path is cut down to its folder
      // only when that call and pathOnly are both true.
      if (Utility.StringOrNull(ref assemblyPath, true, false) & pathOnly)
      {
        Utility.SetValue(ref assemblyPath, System.IO.Path.GetDirectoryName(assemblyPath), true);
      }
      return assemblyPath;
    }

    public static Int32 InitializeSingletons(this Assembly assembly)
    {
      Int32 result    = 0;
      var   paramList = Type.EmptyTypes;
      assembly      ??= Assembly.GetCallingAssembly();
      assembly.GetTypes().Enum(type => {
        if (type.GetCustomAttributes(typeof(SingletonObjectAttribute), false).Length != 0)
        {
          // Only a private parameterless instance constructor counts; any other attributed type
          // throws, which ends the loop after the earlier singletons have already been created.
          ConstructorInfo ctor = type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, paramList, null);
          if (ctor != null && ctor.IsPrivate)
          {
            _ = Activator.CreateInstance(typeof(Singleton<>).MakeGenericType(type));
            result++;
            return;
          }
          throw new InvalidOperationException("The type " + type.FullName +
            " is marked with the SingletonObject attribute, but does not have a private default constructor.");
        }
      });
      return result;
    }
  }
}
