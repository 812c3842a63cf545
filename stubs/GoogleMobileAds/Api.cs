// Stand-in for the ad plug-in's GoogleMobileAds.Api types that AdBanner uses.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);

		public readonly int width;
		public readonly int height;

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AdRequest
	{
	}
}
