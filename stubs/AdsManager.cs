// Stand-in for the game's ad service: one shared instance whose calls print their own name and
// show nothing.
using System;
using System.Runtime.CompilerServices;

public class AdsManager
{
	static readonly AdsManager instance = new AdsManager ();

	public static AdsManager Instance {
		get { return instance; }
	}

	void Ask ([CallerMemberName] string call = null)
	{
		Console.WriteLine ("[ads] " + call);
	}

	public void ShowInterstitial () { Ask (); }
	public void ShowBannerAtBottom () { Ask (); }
	public void HeyzapUnityAdmob () { Ask (); }
	public void UnityHeyzapAdmob () { Ask (); }
	public void HeyzapUnityAdmobPause () { Ask (); }
	public void nativeaddLargeBottomRight () { Ask (); }
	public void nativeaddmediumTopLeft () { Ask (); }
	public void nativeaddsmallBottomLeft () { Ask (); }
	public void nativeaddLargeBottomLeft () { Ask (); }
	public void nativeaddsmallTopRight () { Ask (); }
	public void NativealargedestroyRight () { Ask (); }
	public void NativeamediumdestroyTopLeft () { Ask (); }
	public void NativeaSmalldestroyBottomLeft () { Ask (); }
	public void NativeaSmalldestroyTopRight () { Ask (); }
	public void NativealargedestroyLeft () { Ask (); }
}
