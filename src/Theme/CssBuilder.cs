/*
 * Builds a space-separated CSS class string by appending to a single string field. Each AddClass
 * overload checks its bool, nullable bool or predicate, then prepends a space, and Build trims the
 * result. Because this is a struct, calls on a variable change that variable and return a copy of
 * it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System;

namespace zalrorel.product.ui.shared.Theme;

public struct CssBuilder
{
    private string? _stringBuffer;
    public static CssBuilder Default(string? value) => new CssBuilder(value);
    public static CssBuilder Empty() => new();

    public CssBuilder(string? value) => _stringBuffer = value;

    public CssBuilder AddValue(string? value)
    {
        _stringBuffer += value;
        return this;
    }

    public CssBuilder AddClass(string? value) => AddValue(" " + value);

    public CssBuilder AddClass(string? value, bool when = true)
    {
        if (!when)
        {
            return this;
        }

        return AddClass(value);
    }

    public CssBuilder AddClass(string? value, bool? when = true)
    {
        // A null when counts as false, so the class is skipped.
        if (!when.GetValueOrDefault())
        {
            return this;
        }

        return AddClass(value);
    }

    /// <summary>
    /// A missing predicate counts as false, unlike the bool overloads, whose default is true.
    /// </summary>
    public CssBuilder AddClass(string? value, Func<bool>? when = null) => AddClass(value, when is not null && when());

    public CssBuilder AddClass(Func<string?> value, bool when = true)
    {
        if (!when)
        {
            return this;
        }

        return AddClass(value());
    }

    public CssBuilder AddClass(Func<string?> value, Func<bool>? when = null) => AddClass(value, when is not null && when());

    public CssBuilder AddClass(CssBuilder builder, bool when = true)
    {
        if (!when)
        {
            return this;
        }

        return AddClass(builder.Build());
    }

    public CssBuilder AddClass(CssBuilder builder, Func<bool>? when = null) => AddClass(builder, when is not null && when());


    public CssBuilder AddClassFromAttributes(IReadOnlyDictionary<string, object>? additionalAttributes)
    {
        if (additionalAttributes is null)
        {
            return this;
        }

        if (!additionalAttributes.TryGetValue("class", out var classValue))
        {
            return this;
        }

        return AddClass(classValue.ToString());
    }

    public string Build()
    {
        if (_stringBuffer is null)
        {
            return string.Empty;
        }

        // Only the outer spaces are trimmed: new CssBuilder("a").AddClass("").AddClass("b") gives
        // "a  b" with two inner spaces, while a trailing empty class disappears.
        return _stringBuffer.Trim();
    }

    public override string ToString()
    {
        return Build();
    }
}
