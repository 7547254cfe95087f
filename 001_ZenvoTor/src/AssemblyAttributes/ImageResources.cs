using System.Drawing;
using System.Resources;

namespace AssemblyAttributes
{
	/// <summary>
	/// The dialog's button images, read from ImageResources.resx (blank placeholder images).
	/// </summary>
	internal static class ImageResources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager(typeof(ImageResources));

		internal static Bitmap Action_Export_ToExcel => (Bitmap)resourceManager.GetObject("Action_Export_ToExcel");

		internal static Bitmap OpenHyperlink_16x16 => (Bitmap)resourceManager.GetObject("OpenHyperlink_16x16");

		internal static Bitmap Close_16x16 => (Bitmap)resourceManager.GetObject("Close_16x16");

		internal static Bitmap mapinfo_16x16 => (Bitmap)resourceManager.GetObject("mapinfo_16x16");
	}
}
