// Stand-in for the ad plugin's AdSize: no members, since nothing calls any.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}
}
