/*
 * XmlElement and XmlNode helpers for adding children, searching descendants by name, and reading
 * their text or attributes as numbers through ToNumber. The numeric readers return the given
 * default when the node is null, the child is not found, or the value is blank.
 */
using System.Xml;

namespace Core.Extensions;

public static class XmlExtension
{
    public static XmlElement AddChildElement(this XmlElement parent, string childName, string? childValue = null, string? namespaceUri = null)
    {
        XmlDocument d = parent.OwnerDocument;
        // With no namespace given, the root element's namespace is reused, so under a default
        // namespace the child is not written with an empty xmlns declaration.
        if (string.IsNullOrEmpty(namespaceUri))
        {
            namespaceUri = d!.DocumentElement!.NamespaceURI;
        }
        XmlElement result = d.CreateElement(childName, namespaceUri);

        // An empty string still sets InnerText; only null leaves the element without text.
        if (childValue is not null)
        {
            result.InnerText = childValue;
        }
        parent.AppendChild(result);
        return result;
    }
    /// <summary>
    /// GetAttribute gives an empty string for a missing attribute, which ToNumber turns into
    /// defaultValue.
    /// </summary>
    public static T AttributeToNumber<T>(this XmlElement element, string attributeName, T defaultValue = default) => (element is null) ? defaultValue : element.GetAttribute(attributeName).ToNumber(defaultValue);
    public static T ChildNodeToNumber<T>(this XmlNode parent, string childName, StringComparison comparison = StringComparison.OrdinalIgnoreCase, T defaultValue = default)
    {
        T result = defaultValue;

        // FindChild searches all descendants, so a deeper node of that name is read when no direct
        // child matches.
        XmlNode? child = parent.FindChild(childName, comparison);
        if (child is not null)
        {
            result = child.InnerText.ToNumber(defaultValue);
        }

        return result;
    }

    /// <summary>
    /// Checks all direct children first, then searches each child's subtree in order, so a direct
    /// match always wins: in &lt;a&gt;&lt;b&gt;&lt;c/&gt;&lt;/b&gt;&lt;c/&gt;&lt;/a&gt;, searching
    /// a for c returns the second c, not the one inside b. Returns null when nothing matches.
    /// </summary>
    public static XmlNode? FindChild(this XmlNode parent, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
    {
        XmlNode? result = null;

        parent.ChildNodes.Enum(child =>
        {
            XmlNode childNode = (XmlNode)child;

            if (string.Equals(childNode.Name, name, comparison))
            {
                result = childNode;
                return false;
            }
            return true;
        });

        if (result is null)
        {
            parent.ChildNodes.Enum(child =>
            {
                XmlNode childNode = (XmlNode)child;

                result = childNode.FindChild(name, comparison);
                if (result is not null)
                {
                    return false;
                }
                return true;
            });
        }

        return result;
    }
    /// <summary>
    /// Also null when the match is a node other than an element.
    /// </summary>
    public static XmlElement? FindChildElement(this XmlNode parent, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase) => parent.FindChild(name, comparison) as XmlElement;

    public static string? FindChildValue(this XmlElement parent, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase) => parent.FindChild(name, comparison)?.InnerText;

    public static T NodeToNumber<T>(this XmlNode? node, T defaultValue = default) => (node is null) ? defaultValue : node.InnerText.ToNumber(defaultValue);
}
