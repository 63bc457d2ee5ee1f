// Stand-in for the Google Mobile Ads plug-in's request and size types: only what the ads object uses.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public int width, height;
		public AdSize(int width, int height) { this.width = width; this.height = height; }
		public static readonly AdSize Banner = new AdSize(320, 50);
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}
