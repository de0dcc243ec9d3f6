/*
 * Creates one instance per T through T's non-public parameterless constructor when Singleton<T> is
 * first initialized.
 */
using System.Reflection;

namespace Core.Patterns;

public class Singleton<T> where T : class
{
#pragma warning disable CS8601
   public static readonly T Instance = (T)typeof(T).InvokeMember(typeof(T).Name,
         BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.CreateInstance, null, null, null);
#pragma warning restore CS8601
}
