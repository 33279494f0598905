using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
public sealed class Resources2
{
	private static ResourceManager resourceManager;

	private static CultureInfo resourceCulture;

	internal Resources2()
	{
	}

	public static ResourceManager GetResourceManager()
	{
		if (resourceManager == null)
		{
			resourceManager = new ResourceManager(typeof(Resources2).FullName, typeof(Resources2).Assembly);
		}
		return resourceManager;
	}

	public static CultureInfo GetCulture()
	{
		return resourceCulture;
	}

	public static void SetCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}
}
