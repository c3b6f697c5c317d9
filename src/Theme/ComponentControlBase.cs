/*
 * Base for themed components: it gathers the common parameters, including any unmatched
 * attributes, parses the inline Style on demand and lets derived types override the class they
 * render.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System;

namespace zalrorel.product.ui.shared.Theme;

public class ComponentControlBase : ComponentBase, IDisposable
{
    [Parameter]
    public ElementReference Reference { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public virtual string? Class { get; set; }

    [Parameter]
    public virtual string? Style { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? Attributes { get; set; }

    protected IDictionary<string, string> CurrentStyle
    {
        get
        {
            // A new dictionary is built on every read, so changes to it are not kept. "color: red;
            // width: 10px;" gives color→red and width→10px; a segment without exactly one colon is
            // skipped, and a repeated property keeps its last value.
            var result = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(Style))
            {
                return result;
            }

            var pairs = Style.Split(';');
            foreach (var pair in pairs)
            {
                var keyValue = pair.Split(':');
                if (keyValue.Length == 2)
                {
                    var key = keyValue[0].Trim();
                    var value = keyValue[1].Trim();

                    result[key] = value;
                }
            }

            return result;
        }
    }

    protected internal virtual string GetComponentCssClass()
        => Class ?? "";

    public virtual void Dispose()
    {
        GC.SuppressFinalize(this);
    }
}
