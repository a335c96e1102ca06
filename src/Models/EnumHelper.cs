/*
 * Reads the display text and plural text stored in a DescAttribute on an EventType member, finding
 * the member by reflection from the value's name. Both helpers throw if the value has no field of
 * that name or the field lacks the attribute, since each step's result is used directly.
 */
using System;
using System.Reflection;
using SeltaVik.Models.Event;
namespace SeltaVik.Models 
{
public static class EnumHelper
{
    public static string GetDesc(EventType eventType)
    {
        return eventType.GetType()
                        .GetRuntimeField(eventType.ToString())
                        .GetCustomAttribute<DescAttribute>()
                        .Desc;
    }
    public static string GetPlural(EventType eventType)
    {
        return eventType.GetType()
                        .GetRuntimeField(eventType.ToString())
                        .GetCustomAttribute<DescAttribute>()
                        .Plural;
    }

}

public class DescAttribute : Attribute
{
    public string Desc { get; }
    public string Plural { get; }

    public DescAttribute(string desc, string plural)
    {
        Desc = desc;
        Plural = plural;
    }
   }
}
