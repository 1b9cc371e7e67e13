using System.Drawing;
using System.Resources;

namespace windefmonitor.Properties
{
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("windefmonitor.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static Bitmap About
		{
			get { return (Bitmap) ResourceManager.GetObject("About"); }
		}

		internal static Icon winDef16_Disabled
		{
			get { return (Icon) ResourceManager.GetObject("winDef16_Disabled"); }
		}

		internal static Icon winDef16_Enabled
		{
			get { return (Icon) ResourceManager.GetObject("winDef16_Enabled"); }
		}
	}
}
