using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

/// <summary>
/// Strongly typed access to the application's image and icon resources.
/// </summary>
[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
public sealed class ImageResources
{
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal ImageResources()
    {
    }

    /// <summary>
    /// Returns the cached resource manager, creating it on first use.
    /// </summary>
    public static ResourceManager GetResourceManager()
    {
        if (ReferenceEquals(resourceManager, null))
        {
            var manager = new ResourceManager(StringLookup.GetString(38971997), typeof(ImageResources).Assembly);
            resourceManager = manager;
        }

        return resourceManager;
    }

    public static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    public static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    public static Bitmap BitmapResource01()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972349), resourceCulture);
    }

    public static Bitmap BitmapResource02()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972291), resourceCulture);
    }

    public static Bitmap BitmapResource03()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972310), resourceCulture);
    }

    public static Bitmap BitmapResource04()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972386), resourceCulture);
    }

    public static Bitmap BitmapResource05()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972357), resourceCulture);
    }

    public static Bitmap BitmapResource06()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972368), resourceCulture);
    }

    public static Icon IconResource01()
    {
        return (Icon)GetResourceManager().GetObject(StringLookup.GetString(38977356), resourceCulture);
    }

    public static Bitmap BitmapResource07()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972199), resourceCulture);
    }

    public static Bitmap BitmapResource08()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972202), resourceCulture);
    }

    public static Bitmap BitmapResource09()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972165), resourceCulture);
    }

    public static Bitmap BitmapResource10()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972183), resourceCulture);
    }

    public static Bitmap BitmapResource11()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972262), resourceCulture);
    }

    public static Bitmap BitmapResource12()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972267), resourceCulture);
    }

    public static Bitmap BitmapResource13()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972236), resourceCulture);
    }

    public static Bitmap BitmapResource14()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38972241), resourceCulture);
    }

    public static Bitmap BitmapResource15()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971557), resourceCulture);
    }

    public static Bitmap BitmapResource16()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971562), resourceCulture);
    }

    public static Bitmap BitmapResource17()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971524), resourceCulture);
    }

    public static Bitmap BitmapResource18()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971531), resourceCulture);
    }

    public static Bitmap BitmapResource19()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971550), resourceCulture);
    }

    public static Bitmap BitmapResource20()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971625), resourceCulture);
    }

    public static Bitmap BitmapResource21()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971641), resourceCulture);
    }

    public static Bitmap BitmapResource22()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971593), resourceCulture);
    }

    public static Bitmap BitmapResource23()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971429), resourceCulture);
    }

    public static Bitmap BitmapResource24()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971453), resourceCulture);
    }

    public static Bitmap BitmapResource25()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971405), resourceCulture);
    }

    public static Bitmap BitmapResource26()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971411), resourceCulture);
    }

    public static Bitmap BitmapResource27()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971489), resourceCulture);
    }

    public static Bitmap BitmapResource28()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971510), resourceCulture);
    }

    public static Bitmap BitmapResource29()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971470), resourceCulture);
    }

    public static Bitmap BitmapResource30()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971812), resourceCulture);
    }

    public static Bitmap BitmapResource31()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971824), resourceCulture);
    }

    public static Bitmap BitmapResource32()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971791), resourceCulture);
    }

    public static Bitmap BitmapResource33()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971807), resourceCulture);
    }

    public static Bitmap BitmapResource34()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971886), resourceCulture);
    }

    public static Bitmap BitmapResource35()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971897), resourceCulture);
    }

    public static Icon IconResource02()
    {
        return (Icon)GetResourceManager().GetObject(StringLookup.GetString(38971860), resourceCulture);
    }

    public static Bitmap BitmapResource36()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971684), resourceCulture);
    }

    public static Bitmap BitmapResource37()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971696), resourceCulture);
    }

    public static Bitmap BitmapResource38()
    {
        return (Bitmap)GetResourceManager().GetObject(StringLookup.GetString(38971654), resourceCulture);
    }
}
