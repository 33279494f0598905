[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class ResourceStrings
{
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;
    internal ResourceStrings()
    {
    }
    public static global::System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            var manager = new global::System.Resources.ResourceManager(StringTable.gl(-1613615068), typeof(ResourceStrings).Assembly);
            resourceMan = manager;
        }
        return resourceMan;
    }
    public static global::System.Globalization.CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }
    public static void SetResourceCulture(global::System.Globalization.CultureInfo culture)
    {
        resourceCulture = culture;
    }
    public static string GetMessage()
    {
        return GetResourceManager().GetString(StringTable.gl(-1613615023), resourceCulture);
    }
}
