using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace zalrorel.product.ui.shared.zalrorelUI.Login
{
    /// <summary>
    /// Password field bound through Value and ValueChanged, with an error line under it that
    /// SetError shows, or hides when given an empty message.
    /// </summary>
    public class PasswordInput : ComponentBase
    {
        [Parameter]
        public bool Disabled { get; set; }

        [Parameter]
        public string Value { get; set; } = string.Empty;

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        /// <summary>
        /// Read by the page right after it calls SetError.
        /// </summary>
        internal bool showError;

        private string errorMessage = string.Empty;

        public void SetError(string message)
        {
            errorMessage = message;
            showError = !string.IsNullOrEmpty(message);
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "password-input");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "type", "password");
            builder.AddAttribute(4, "class", "rz-textbox w-100");
            builder.AddAttribute(5, "disabled", Disabled);
            builder.AddAttribute(6, "value", Value);
            // Every keystroke goes to the parent, so its check on submit sees what was typed.
            builder.AddAttribute(7, "oninput", EventCallback.Factory.CreateBinder(this, value => ValueChanged.InvokeAsync(value), Value));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            if (showError)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "password-error");
                builder.AddContent(10, errorMessage);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
