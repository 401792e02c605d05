using UnityEngine;
using System;

/// <summary>
/// Marks a node class to be left out of listings. It carries no data.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DoNotListAttribute : Attribute
{
    public DoNotListAttribute()
    {

    }
}

/// <summary>
/// This attribute lets you define a custom label for a logic.
/// Each logic node requires a name.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class NameAttribute : Attribute
{
    /// <summary>
    /// AttributeUsage leaves AllowMultiple false, so a class carries at most one name.
    /// </summary>
    public string name;

    public NameAttribute(string name)
    {
        this.name = name;
    }
}

/// <summary>
/// This attribute defines what directory a logic node is located in in the Visual editor.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class CategoryAttribute : Attribute
{
    public string category;

    public CategoryAttribute(string category)
    {
        this.category = category;
    }
}

/// <summary>
/// Gives a custom description of what a logic node does.
/// This description will be visible in the visual editor.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DescriptionAttribute : Attribute
{
    public string description;

    public DescriptionAttribute(string description)
    {
        this.description = description;
    }
}

/// <summary>
/// You can use this to specify custom icons for your logic.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class IconAttribute : Attribute
{
    public string iconName;

    public IconAttribute(string iconName)
    {
        this.iconName = iconName;
    }
}

/// <summary>
/// Shows a field as a Layer Field in the
/// inspector.
///
/// Example:
///
///	[LayerField]
///	public int myLayerValue;
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class LayerFieldAttribute : Attribute
{
    public LayerFieldAttribute()
    {

    }
}

/// <summary>
/// Shows a field as a Tag Field.
/// This makes it easier to set tags for things like
/// damage collision detection.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class TagFieldAttribute : Attribute
{
    public TagFieldAttribute()
    {

    }
}

/// <summary>
/// Shows a field as a Text Area in the Inspector,
/// Allowing for better readability and editing of
/// larger texts than what usually allowed by Unitys
/// original settings.
///
/// Example
///
///	[TextAreaField(3f)]
///	public string myCodeEditor;
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class TextAreaFieldAttribute : Attribute
{
    // Height of the TextArea in lines.
    public float height;

    public TextAreaFieldAttribute(float height)
    {
        this.height = height;
    }
}

/// <summary>
/// Convert a slider with a custom range in the inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SliderFieldAttribute : Attribute
{
    /// <summary>
    /// Both ends are stored exactly as given. Nothing here requires left to be below right.
    /// </summary>
    public float left;
    public float right;

    public SliderFieldAttribute(float left, float right)
    {
        this.left = left;
        this.right = right;

    }
}

/// <summary>
/// Labels a field as required, causing it to LOG
/// an error message if it is not assigned.
///
/// Example:
///
///	[RequiredField]
///	public GameObject RequiredObject;
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RequiredFieldAttribute : Attribute
{
    public RequiredFieldAttribute()
    {

    }
}

/// <summary>
/// Names a component type a field needs. Nothing here checks that the type is a Component.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RequiresComponentAttribute : Attribute
{
    public System.Type type;

    public RequiresComponentAttribute(System.Type type)
    {
        this.type = type;
    }
}

/// <summary>
/// This tells the visual scripting system to start a group of fields.
/// Fields from this one to the next EndGroupAttribute will all be
/// grouped together.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class BeginGroupAttribute : Attribute
{

    /// <summary>
    /// Carries no data; only its place among the fields matters.
    /// </summary>
    public BeginGroupAttribute()
    {

    }
}

/// <summary>
/// This tells the visual scripting system to end a group of fields.
/// Fields between this and the previous GroupBeginAttribute will
/// appear grouped together.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EndGroupAttribute : Attribute
{
    public EndGroupAttribute()
    {

    }
}

/// <summary>
/// This attribute lets you define a custom label for a logic.
/// Each logic node requires a name.
/// </summary>
[Obsolete("Use [Name] instead")]
[AttributeUsage(AttributeTargets.Class)]
public class ScriptNameAttribute : Attribute
{
    /// <summary>
    /// The label is kept in a field named category, unlike NameAttribute's name field.
    /// </summary>
    public string category;

    public ScriptNameAttribute(string category)
    {
        this.category = category;
    }
}

/// <summary>
/// This attribute defines what directory a logic node is located in in the Visual editor.
/// </summary>
[Obsolete("Use [Category] instead")]
[AttributeUsage(AttributeTargets.Class)]
public class ScriptCategoryAttribute : Attribute
{
    public string category;

    public ScriptCategoryAttribute(string category)
    {
        this.category = category;
    }
}
