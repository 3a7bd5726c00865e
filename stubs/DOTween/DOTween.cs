// Stand-in for the DOTween tweening library: src only `using`s DG.Tweening, so this placeholder keeps the namespace.
namespace DG.Tweening {
	public static class DOTween {
	}
}
