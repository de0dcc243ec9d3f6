/*
 * Keeps a count that is safe to change from several threads, updated only by atomic Interlocked
 * operations on a 64-bit field. A step below 0 or up to uint.MaxValue is undone by the opposite
 * call before InvalidOperationException is thrown, so the count is back in range when the caller
 * sees the exception.
 */
using System;
using System.Threading;

namespace Core.Patterns
{
	public class BalancedCount
	{
      public uint Change(bool increment)
      {
         if (!increment)
            return Decrement();
         return Increment();
      }
      public uint Count => (uint)Interlocked.Read(ref _count);
		public uint Decrement()
		{
			long count = Interlocked.Decrement(ref _count);
			if (count < 0)
			{
				Increment();
				throw new InvalidOperationException("Decremented below 0. There is a mismatched number of Increment/Decrement calls.");
			}
         return (uint)count;
      }
      public uint Increment()
      {
         long count = Interlocked.Increment(ref _count);
         if (count == uint.MaxValue)
         {
            Decrement();
            throw new InvalidOperationException("Count cannot exceed uint.MaxValue.");
         }
         return (uint)count;
      }
      public bool IsZero => Count == 0;
		public override string ToString() => Count.ToString();
      long _count = 0;
   }
}
