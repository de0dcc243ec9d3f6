/*
 * Raises Changed, or, while SuspendChange is on, only marks a change as pending. Suspension nests
 * through a BalancedCount: each true adds one and each false removes one. When the outermost
 * SuspendChangeWhile ends, clearing a pending flag raises Changed once for everything done inside.
 */
using System;
using System.Text.Json.Serialization;

namespace Core.Patterns
{
	public class ChangedEventBase
	{
		public event Action<ChangedEventBase> Changed;
		public void FireChanged()
		{
			if (!SuspendChange)
			{
				Changed?.Invoke(this);
			}
			else
			{
				SetPendingChange(true);
			}
		}
		private void SetPendingChange(bool pending)
		{
			if (Utility.SetValue(ref _pendingChange, pending))
				if (!pending)
					FireChanged();
		}
		[JsonIgnore]
		public bool SuspendChange
		{
			get => !_suspendChange.IsZero;
			set => _suspendChange.Change(value);
		}
		public virtual void SuspendChangeWhile(Action callback)
		{
			SuspendChange = true;
			try
			{
				callback();
			}
			finally
			{
				SuspendChange = false;
				if (!SuspendChange)
					SetPendingChange(false);
			}
		}
		private readonly BalancedCount _suspendChange = new();
		private bool _pendingChange;
	}
}
