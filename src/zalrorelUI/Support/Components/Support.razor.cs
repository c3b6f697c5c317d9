/*
 * Lists the two forms of a support control, Button (0) and Link (1).
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using System.Text.Json;

namespace zalrorel.product.ui.shared.zalrorelUI.Support.Components;

public enum SupportButtonType
{
    Button,
    Link
}
