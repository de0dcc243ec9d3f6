/*
 * Collects error messages with optional exceptions, newest first by default. Each addition raises
 * Added. ToString joins the stored messages into one text with blank lines between them.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using Core.Exceptions;
using Core.Extensions;

namespace Core.Collections;

public class Errors
{
  private readonly List<(string message, Exception? exception)> _errors;

  [DefaultValue(true)]
  public bool ReverseOrder { get; set; } = true;

  public Errors()
  {
    _errors = new();
  }

  public void Add(string message, Exception? exception = null)
  {
    // With ReverseOrder true each entry is inserted at index 0, so enumeration yields the newest
    // error first; with false it is appended at the end.
    var index = ReverseOrder ? 0 : _errors.Count;
    // An AppException is stored by its own Message with no exception, and the passed message is
    // dropped; Added still receives the original message and exception.
    if (exception is AppException)
      _errors.Insert(index, (exception.Message, null));
    else 
      _errors.Insert(index, (message, exception));
    Added?.Invoke(message, exception);
  }

  public void Add(Exception exception) 
  {
    Add(exception.Message, exception);
  }

  public event Action<string, Exception?>? Added;

  public void Clear() => _errors.Clear();

  public uint Count => (uint) _errors.Count;

  public void Enum(Func<string, Exception?, bool> callback)
    => _errors.Enum(pair => callback(pair.message, pair.exception));

  public void Enum(Action<string, Exception?> callback)
    => _errors.Enum(pair => callback(pair.message, pair.exception));

  public bool HasErrors => Count != 0;

  public override string? ToString()
  {
    // Returns null rather than an empty string when nothing is stored.
    if (!HasErrors)
      return null;

    var builder = new StringBuilder();
    Enum((message, ex) => 
    {
      // Places a blank line between messages; with strict no separator goes before the first
      // message.
      builder.EndWithDoubleCrLf(strict: true);
      builder.Append(message);
    });
    return builder.ToString();
  }
}
