using System.Reflection;

/// <summary>
/// Sets and reads fields by name, private [SerializeField] ones included: the host's stand-in for
/// the values a scene or prefab file would hold.
/// </summary>
public static class Fields
{
    static FieldInfo Find(System.Type type, string name)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new System.MissingFieldException(type.Name, name);
    }
    /// <summary>Sets each name/value pair on obj and returns obj.</summary>
    public static T Set<T>(this T obj, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            var f = Find(obj.GetType(), (string)namesAndValues[i]);
            object value = namesAndValues[i + 1];
            if (value != null && f.FieldType.IsPrimitive && value.GetType() != f.FieldType) value = System.Convert.ChangeType(value, f.FieldType);
            f.SetValue(f.IsStatic ? null : obj, value);
        }
        return obj;
    }
    public static V Get<V>(this object obj, string name)
    {
        var f = Find(obj.GetType(), name);
        return (V)f.GetValue(f.IsStatic ? null : obj);
    }
}
