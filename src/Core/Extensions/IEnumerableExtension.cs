/*
 * Enumeration helpers on IEnumerable, built around one index-aware loop, Enumerate, which every
 * Enum overload wraps; a callback that returns false stops it. Counting, membership, positional
 * lookup and string joining are layered on Enum, using IList or IDictionary counts and indexers
 * when the collection offers them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Core.Extensions
{
  public static class IEnumerableExtension
  {
    #region IEnumerable<T> extensions
    /// <summary>
    /// Returns default(T) for a negative index or one past the end. Non-list collections are walked
    /// with startIndex and stopIndex both set to index, so exactly one item is visited: for index
    /// 5, items 0 to 4 are skipped and the loop breaks after item 5.
    /// </summary>
    public static T AtIndex<T>(this IEnumerable<T> collection, Int32 index)
    {
      T result = default;
      if (index > -1)
      {
        if (collection is IList list)
        {
          if (index < list.Count)
          {
            result = (T)list[index];
          }
        }
        else
        {
          collection.Enum(o => { result = o; }, Convert.ToUInt32(index), index);
        }
      }
      return result;
    }

    /// <summary>
    /// With stopAfter1 the callback returns false after the first item, so the result is 0 or 1; a
    /// null collection gives 0.
    /// </summary>
    private static Int32 Count(IEnumerable collection, Boolean stopAfter1)
    {
      Int32 result = 0;
      if (collection is IList list)
      {
        result = list.Count;
      }
      else if (collection is IDictionary idict)
      {
        result = idict.Count;
      }
      else
      {
        collection.Enum(o => { result++; return !stopAfter1; });
      }
      return result;
    }

    public static Int32 Count(this IEnumerable collection)
    {
      return Count(collection, false);
    }

    public static Boolean Contains<T>(this IEnumerable<T> collection, T find)
    {
      Boolean result = false;
      // Returning !result stops the walk at the first equal item.
      collection.Enum(o => {
        if (o.Equals(find))
        {
          result = true;
        }
        return !result;
      });
      return result;
    }

    #region Enumerate function

    /// <summary>
    /// Calls callback only for positions from startIndex up to stopIndex inclusive, and returns
    /// false only when the callback did. Any stopIndex below startIndex, including the default -1,
    /// removes the upper bound. With start 2 and stop 3, items 2 and 3 are visited, then index
    /// becomes 4 and the loop breaks. A null collection returns true without calling back.
    /// </summary>
    private static Boolean Enumerate(IEnumerable collection, Func<Object, UInt32, Boolean> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      Boolean result = true;
      if (collection != null)
      {
        UInt32 index = 0;
        if (stopIndex < startIndex)
        {
          stopIndex = Int32.MaxValue;
        }
        foreach (Object o in collection)
        {
          if (index >= startIndex)
          {
            result = callback(o, index);
          }

          // The index still advances over skipped items, so positions stay absolute.
          if (!result || (++index > stopIndex)) break;
        }
      }
      return result;
    }
    #endregion

    #region IEnumerable(Func<Object, Boolean>)
    public static Boolean Enum(this IEnumerable collection, Func<Object, UInt32, Boolean> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      return Enumerate(collection, callback, startIndex, stopIndex);
    }

    /// <summary>
    /// This overload and those below adapt their callbacks to the index-aware signature; the Action
    /// ones always return true, so they never stop early.
    /// </summary>
    public static Boolean Enum(this IEnumerable collection, Func<Object, Boolean> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      return Enumerate(collection, (o, index) => { return callback(o); }, startIndex, stopIndex);
    }
    #endregion

    #region IEnumerable(Action<Object, UInt32>)
    public static void Enum(this IEnumerable collection, Action<Object, UInt32> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      Enumerate(collection, (o, index) => { callback(o, index); return true; }, startIndex, stopIndex);
    }

    public static void Enum(this IEnumerable collection, Action<Object> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      Enumerate(collection, (o, index) => { callback(o); return true; }, startIndex, stopIndex);
    }

    #endregion
    #endregion

    #region IEnumerable<T>(Func<T, UInt32, Boolean>)
    /// <summary>
    /// Returns false if enumeration was interruted via a return of false from the callback.
    /// </summary>
    public static Boolean Enum<T>(this IEnumerable<T> collection, Func<T, UInt32, Boolean> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      // Items arrive as Object and are cast back to T.
      return Enumerate(collection, (o, index) => { return callback((T)o, index); }, startIndex, stopIndex);
    }

    public static Boolean Enum<T>(this IEnumerable<T> collection, Func<T, Boolean> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      return Enumerate(collection, (o, index) => { return callback((T)o); }, startIndex, stopIndex);
    }
    #endregion

    #region IEnumerable<T>(Action<T, UInt32>) overload
    public static void Enum<T>(this IEnumerable<T> collection, Action<T, UInt32> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      Enumerate(collection, (o, index) => { callback((T)o, index); return true; }, startIndex, stopIndex);
    }

    public static void Enum<T>(this IEnumerable<T> collection, Action<T> callback, UInt32 startIndex = 0, Int32 stopIndex = -1)
    {
      Enumerate(collection, (o, index) => { callback((T)o); return true; }, startIndex, stopIndex);
    }
    #endregion

    public static T First<T>(this IEnumerable<T> collection)
    {
      return collection.FirstOrLast(true);
    }

    /// <summary>
    /// Empty collections yield default(T). Lists are indexed directly. Otherwise the walk stops
    /// after the first item, or runs to the end so that the last assignment holds the last item.
    /// </summary>
    public static T FirstOrLast<T>(this IEnumerable<T> collection, Boolean first = true)
    {
      T result = default;

      // Use index method if available (much more efficient to return start/end
      if (collection is IList<T> ilist)
      {
        Int32 length = ilist.Count;
        if (length > 0)
        {
          result = ilist[first ? 0 : length - 1];
        }
      }
      else
      {
        // Break on first iteration (if 'first') else enumerate
        collection.Enum(o => {
          result = o;
          return (first == false);
        });
      }

      return result;
    }

    /// <summary>
    /// True when at least one item exists; at most one item is enumerated.
    /// </summary>
    public static Boolean IsValid(this IEnumerable collection)
    {
      return Count(collection, true) > 0;
    }

    public static T Last<T>(this IEnumerable<T> collection)
    {
      return collection.FirstOrLast(false);
    }

    /// <summary>
    /// Joins items with commas, prefixing each with "$".
    /// </summary>
    public static String ToDatabaseParameters(this IEnumerable collection)
    {
      return collection.ToSeparatedString(",", false, false, null, StringComparison.OrdinalIgnoreCase, "$");
    }

    /// <summary>
    /// Null items and items equal to exclude are skipped. With includeOnlyPrintable, Char items
    /// outside '!' to '~' are dropped, space included. Returns null rather than an empty string
    /// when nothing was appended.
    /// </summary>
    public static String? ToSeparatedString(this IEnumerable collection, String separator = ",",
      Boolean appendSeparatorAtEnd = false, Boolean includeOnlyPrintable = false, String? exclude = null,
      StringComparison excludeCompare = StringComparison.OrdinalIgnoreCase, String? prependEach = null)
    {
      StringBuilder builder = new StringBuilder();
      collection.Enum(part => {
        Boolean includePart = true;
        if (includeOnlyPrintable && (part is Char ch))
        {
          if (ch < '!' || ch > '~')
          {
            includePart = false;
          }
        }
        if (includePart)
        {
          var partString = part?.ToString();
          if (partString != null)
          {
            if (exclude == null || !partString.Equals(exclude, excludeCompare))
            {
              if (separator != null)
              {
                _ = builder.AppendWithLength(separator);
              }
              if (prependEach != null) builder.Append(prependEach);
              builder.Append(partString);
            }
          }
        }
      });

      if (separator != null && appendSeparatorAtEnd && builder.Length > 0)
      {
        _ = builder.AppendWithLength(separator);
      }

      return builder.Length > 0 ? builder.ToString() : null;
    }
  }
}
