/*
 * Global usings make these component, forms, routing, virtualization, HTTP and JS interop
 * namespaces available to every file of the project.
 */
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Components.Forms;
global using Microsoft.AspNetCore.Components.Routing;
global using Microsoft.AspNetCore.Components.Web;
global using Microsoft.AspNetCore.Components.Web.Virtualization;
global using Microsoft.AspNetCore.Components.WebAssembly.Http;
global using Microsoft.JSInterop;

namespace zalrorel.product.ui.shared;

public class _Imports : ComponentBase
{
}
