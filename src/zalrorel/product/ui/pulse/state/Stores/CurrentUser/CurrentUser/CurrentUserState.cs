using Fluxor;
using zalrorel.product.shared.V1.Enumerations;

namespace zalrorel.product.ui.pulse.state.Stores.CurrentUser.CurrentUser;

public record CurrentUserInfo(ReleaseRing ReleaseRing = ReleaseRing.Unspecified);

/// <summary>
/// Starts with a user whose ring is Unspecified, which ShowForReleaseRing never shows to.
/// </summary>
[FeatureState]
public record CurrentUserState(CurrentUserInfo CurrentUser)
{
    private CurrentUserState() : this(new CurrentUserInfo()) { }
}

public record SetCurrentUserAction(CurrentUserInfo CurrentUser);

public static class CurrentUserReducers
{
    [ReducerMethod]
    public static CurrentUserState OnSetCurrentUser(CurrentUserState state, SetCurrentUserAction action)
        => state with { CurrentUser = action.CurrentUser };
}
