namespace zalrorel.product.ui.shared.Configuration;

/// <summary>
/// Granular configuration read per client; a null flag means the setting is not there for that
/// client.
/// </summary>
public record ShowBridgeBetaAccessSettings(bool? ShowBridgeBetaAccess);
