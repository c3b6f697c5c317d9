using Fluxor;
using Microsoft.Extensions.Logging;

namespace zalrorel.product.shared.Services;

/// <summary>
/// Effect for one action type. A throw from HandleAsyncInternal is logged and handed to
/// OnException instead of reaching the dispatcher.
/// </summary>
public abstract record ApiEffectBase<TAction>(IBffApiService Api, ILogger<TAction> Logger) : IEffect
{
    public bool ShouldReactToAction(object action) => action is TAction;

    public async Task HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleAsyncInternal((TAction)action, dispatcher);
        }
        catch (Exception exception)
        {
            Logger.LogError(exception, "{Action} failed", typeof(TAction).Name);
            OnException(exception, dispatcher);
        }
    }

    protected abstract Task HandleAsyncInternal(TAction action, IDispatcher dispatcher);

    protected abstract void OnException(Exception exception, IDispatcher dispatcher);
}
