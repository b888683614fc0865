// Stand-in for the ad plugin's AdRequest: no members, since nothing calls any.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}
}
