/*
 * Loads the plugin's settings from MediaPortal's configuration: movie shares, video and disc-image
 * extensions, and the proxy address.
 */
using System;

namespace SMC
{
	public class Configuration
	{
		public Configuration() 
		{
			int INT_Boul;
			MediaPortal.Profile.MPSettings REG = new MediaPortal.Profile.MPSettings();

			// Reads share slots 0 to 99. The array grows to the highest named slot plus one, so
			// gaps leave entries with null fields. If no slot is named, Video stays null.
			for (INT_Boul = 0; INT_Boul <= 99; INT_Boul++)
			{
				if (!string.IsNullOrEmpty(REG.GetValue("movies", "sharename" + INT_Boul.ToString())))
				{
					Array.Resize(ref Video, INT_Boul + 1);
					Video[INT_Boul].Nom = REG.GetValue("movies", "sharename" + INT_Boul.ToString());
					Video[INT_Boul].Chemin = REG.GetValue("movies", "sharepath" + INT_Boul.ToString());
				}
			}

			Video_Extentions = REG.GetValue("movies", "extensions");

			Iso_Extentions = REG.GetValue("daemon", "extensions");

			// host:port of the proxy the film and series searches go through.
			Proxy = REG.GetValue("smc", "proxy");
			// An empty proxy setting falls back to a fixed default address.
			if (string.IsNullOrEmpty(Proxy))
			{
				Proxy = "203.0.113.10:80";
			}

		}

		public struct STRUC_Videoparam
		{
			public string Nom;
			public string Chemin;
		}

		public STRUC_Videoparam[] Video;
		public string Video_Extentions;
		public string Iso_Extentions;
		public string Proxy;

	}
}
