/*
 * Marker attribute with no members, usable on classes only.
 */
namespace Core.Patterns;

[AttributeUsage(AttributeTargets.Class)]
public sealed class SingletonObjectAttribute : Attribute
{
}
