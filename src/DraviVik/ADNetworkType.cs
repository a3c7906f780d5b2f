/*
 * Enumerates ad networks, each paired with an explicit hexadecimal integer value.
 */
using UnityEngine;


namespace DraviVik{
	public enum ADNetworkType  
	{
		None = 0x0,
		AudienceNetwork = 0x1,
		Admob = 0x2,
		Mopub = 0x4,
		Vungle = 0x7,
		UnityAds = 0x8,
		AppLovin = 0x9,
		MopubBanner = 0xA,
	}



}
