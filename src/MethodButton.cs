using System;

/// <summary>
/// Inspector button on an int field: names the method the editor runs.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MethodButton : Attribute
{
    public string MethodName;

    public MethodButton(string methodName)
    {
        MethodName = methodName;
    }
}
