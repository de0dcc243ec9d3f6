namespace Core.Patterns;

/// <summary>
/// Disposes once: Disposing is raised first, then OnDisposing releases the resources.
/// </summary>
public class DisposableObject : IDisposable
{
    private bool _disposed;

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }
        _disposed = true;
        Disposing?.Invoke(this);
        OnDisposing();
        GC.SuppressFinalize(this);
    }

    public event Action<DisposableObject>? Disposing;

    protected virtual void OnDisposing() { }
}
