/*
 * Turns objects and types into readable C#-style names; the leak watcher uses these as default
 * names. GetTypeName passes strings through and sends types and other objects to ExpandTypeName.
 * That method recurses over closed generic types and gives non-generic types and open definitions
 * to GetSimpleName.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DraneTro.Lib.Extensions;

public static class ReflectionExtensions
{
    /// <summary>
    /// Value representing null when type or class name is not determined
    /// </summary>
    private const string NullParam = "<null>";

    /// <summary>
    /// Returns type name of passed object or string as is.
    /// </summary>
    public static string GetTypeName(this object typeOrName, bool fullName = false) => typeOrName switch
    {
        null => NullParam,
        string name => name,
        Type type => type.ExpandTypeName(fullName),
        _ => typeOrName.GetType().ExpandTypeName(fullName)
    };

    public static string ExpandTypeName(this Type t, bool fullName = false)
    {
        if (t == null) return null;

        // Open definitions stop the recursion, so the rendered base name carries no argument list.
        if (!t.IsGenericType || t.IsGenericTypeDefinition) return t.GetSimpleName(fullName);

        var baseTypeName = t.GetGenericTypeDefinition().ExpandTypeName(fullName);
        // Arguments are joined by a bare comma, so Dictionary<string,List<int>> renders exactly
        // like that.
        var genericTypes = string.Join(',', t.GetGenericArguments().Select(gt => gt.ExpandTypeName(fullName)));

        // Nullable<int> becomes "int?".
        if (baseTypeName?.EndsWith("Nullable") == true) return genericTypes + "?";
        // This only matches without fullName, since fullName prefixes "System.".
        if (baseTypeName == "ValueTuple") return "(" + genericTypes + ")";
        if (baseTypeName?.Contains("f__AnonymousType") == true) return "{" + genericTypes + "}";
        return baseTypeName + "<" + genericTypes + ">";
    }

    public static string GetSimpleName(this Type t, bool fullName = false)
    {
        if (t == null) return NullParam;

        var name = t.IsArray ? t.GetElementType()?.Name : t.Name;
        // Drops the generic arity suffix, e.g. "List`1" becomes "List".
        var tickIndex = name?.IndexOf('`') ?? -1;
        if (tickIndex >= 0)
        {
            name = name?.Remove(tickIndex);
        }

        // Keyword aliases never get the namespace prefix, even with fullName.
        name = name switch
        {
            "SByte" => "sbyte",
            "Byte" => "byte",
            "Int16" => "short",
            "UInt16" => "ushort",
            "Int32" => "int",
            "UInt32" => "uint",
            "Int64" => "long",
            "UInt64" => "ulong",
            "Char" => "char",
            "Single" => "float",
            "Double" => "double",
            "Boolean" => "bool",
            "Decimal" => "decimal",
            "String" => "string",
            null => "<NULL>",
            _ when fullName && !string.IsNullOrEmpty(t.Namespace) => t.Namespace + "." + name,
            _ => name
        };

        // Arrays use their element type's name plus "[]", e.g. Int32[] becomes "int[]".
        return t.IsArray ? name + "[]" : name;
    }
}
