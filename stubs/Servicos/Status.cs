// Stand-in for Play Services' Com.Google.Android.Gms.Common.Api.Status, the type that src/'s Result names.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
}
