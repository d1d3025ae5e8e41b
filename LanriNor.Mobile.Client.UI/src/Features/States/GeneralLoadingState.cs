namespace LanriNor.Mobile.Client.UI.Features.States;

/// <summary>
/// The app-wide busy flag behind GeneralLoading; DoExecuteAsync keeps it set while the work runs.
/// </summary>
public class GeneralLoadingState
{
    public event Action? OnChange;

    public bool IsLoading { get; private set; }

    public void SetLoadingState(bool show)
    {
        IsLoading = show;
        OnChange?.Invoke();
    }

    public async Task<T> DoExecuteAsync<T>(Func<Task<T>> func)
    {
        SetLoadingState(true);
        try
        {
            return await func();
        }
        finally
        {
            SetLoadingState(false);
        }
    }

    public Task DoExecuteAsync(Func<Task> func) => DoExecuteAsync(async () => { await func(); return true; });
}
