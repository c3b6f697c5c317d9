using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using Microsoft.JSInterop;

namespace zalrorel.product.ui.shared;

/// <summary>
/// Holds the shared component usings, so the Razor components beside it need not repeat them.
/// </summary>
public class _Imports : ComponentBase
{
}
