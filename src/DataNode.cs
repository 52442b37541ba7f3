using System;
using System.Reflection;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class DataNode : Attribute
{
    public static void Init(object owner)
    {
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        foreach (PropertyInfo property in owner.GetType().GetProperties(flags))
        {
            if (property.IsDefined(typeof(DataNode)))
            {
                property.SetValue(owner, Activator.CreateInstance(property.PropertyType));
            }
        }

        foreach (FieldInfo field in owner.GetType().GetFields(flags))
        {
            if (field.IsDefined(typeof(DataNode)))
            {
                field.SetValue(owner, Activator.CreateInstance(field.FieldType));
            }
        }
    }
}
