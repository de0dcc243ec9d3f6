/*
 * Maps chars to bytes and back one to one by casting, so each byte count and char count equals the
 * input count. The name and code page properties come from Encoding.ASCII. A char above 255 keeps
 * only its low byte when encoded. GetString adds a buffered decode that fills a char array and
 * appends it to a StringBuilder each time it is full.
 */
using Core.Patterns;
using System;
using System.Text;

namespace Core.Text
{
   [SingletonObject]
   public class AsciiEncoding : Encoding
   {
		static readonly Encoding _base = ASCII;
      private AsciiEncoding()
      {
      }
      public override string BodyName => _base.BodyName;
      public override int CodePage => _base.CodePage;
      public override string EncodingName => _base.EncodingName;
      public override string HeaderName => _base.HeaderName;
      public override string WebName => _base.WebName;
      public override int WindowsCodePage => _base.WindowsCodePage;
      public override int GetByteCount(char[] chars, int index, int count)
      {
         if (index < 0 || count < 0 || index + count > chars.Length)
         {
            throw new ArgumentOutOfRangeException();
         }
         return count;
      }
      public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
      {
         // Index checks throw ArgumentOutOfRangeException; an empty chars or bytes array fails
         // here even when charCount is 0, because both start indexes must point inside their
         // arrays. A destination too short for the whole run throws ArgumentException instead.
         if (byteIndex < 0 || charCount < 0 || charIndex < 0 || byteIndex >= bytes.Length || charCount > chars.Length - charIndex || charIndex >= chars.Length)
         {
            throw new ArgumentOutOfRangeException();
         }
         if (bytes.Length < byteIndex + charCount)
         {
            throw new ArgumentException();
         }
         for (int i = 0; i < charCount; i++)
         {
            bytes[i + byteIndex] = (byte)chars[i + charIndex];
         }
         return charCount;
      }
      public override int GetCharCount(byte[] bytes, int index, int count)
      {
         if (index < 0 || count < 0 || index + count > bytes.Length)
         {
            throw new ArgumentOutOfRangeException();
         }
         return count;
      }
      public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
      {
         // The same checks as GetBytes with the roles swapped; each byte becomes the char with the
         // same number.
         if (byteIndex < 0 || byteCount < 0 || charIndex < 0 || byteIndex >= bytes.Length || byteCount > bytes.Length - byteIndex || charIndex >= chars.Length)
         {
            throw new ArgumentOutOfRangeException();
         }
         if (chars.Length < charIndex + byteCount)
         {
            throw new ArgumentException();
         }
         for (int i = 0; i < byteCount; i++)
         {
            chars[i + charIndex] = (char)bytes[i + byteIndex];
         }
         return byteCount;
      }
      public override int GetMaxByteCount(int charCount)
      {
         if (charCount < 0)
         {
            throw new ArgumentOutOfRangeException();
         }
         return charCount;
      }
      public override int GetMaxCharCount(int byteCount)
      {
         if (byteCount < 0)
         {
            throw new ArgumentOutOfRangeException();
         }
         return byteCount;
      }
      public override string GetString(byte[] bytes) => GetString(bytes, 0, bytes.Length, 0);
      /// <summary>
      /// Returns null, not an empty string, for an empty array or a count below 1. A
      /// cacheBufferLength below 1 means 1024, and it is capped at the array length.
      /// </summary>
      public string GetString(byte[] bytes, int start, int count, int cacheBufferLength)
      {
         int bytesLength = bytes.Length;
         if (bytesLength < 1 || count < 1)
         {
            return null;
         }
         if (cacheBufferLength < 1)
         {
            cacheBufferLength = 1024;
         }
         if (cacheBufferLength > bytesLength)
         {
            cacheBufferLength = bytesLength;
         }
         StringBuilder result = new(bytesLength);
         char[] word = new char[cacheBufferLength];
         int end = count + start;
         int charCount = 0;
         // When the buffer is full, the byte at i is not copied yet: the buffer is appended and
         // i-- repeats that index. With 3 bytes and a buffer of 2, indexes 0 and 1 fill it, index
         // 2 appends them, then index 2 is copied and appended after the loop.
         for (int i = start; i < end; i++)
         {
            if (charCount < cacheBufferLength)
            {
               word[charCount++] = (char)bytes[i];
            }
            else
            {
               result.Append(word, 0, charCount);
               charCount = 0;
               i--;
            }
         }
         if (charCount > 0)
         {
            result.Append(word, 0, charCount);
         }
         return result.ToString();
      }
      /// <summary>
      /// A null name counts as ASCII; otherwise the name must end with ASCII, ignoring case.
      /// </summary>
      public static bool IsEncodingAscii(string encodingName) => encodingName == null || encodingName.EndsWith("ASCII", StringComparison.OrdinalIgnoreCase);
   }
}
