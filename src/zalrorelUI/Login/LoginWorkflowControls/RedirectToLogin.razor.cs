using Microsoft.AspNetCore.Components;

namespace zalrorel.product.ui.shared.zalrorelUI.Login.LoginWorkflowControls
{
    /// <summary>
    /// Renders nothing; sends the user to the login page as soon as it is put on a page.
    /// </summary>
    public class RedirectToLogin : ComponentBase
    {
        [Inject] NavigationManager Navigation { get; set; } = default!;

        protected override void OnInitialized()
        {
            Navigation.NavigateTo("login");
        }
    }
}
