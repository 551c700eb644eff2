/*
 * Orders overlays by ascending ZOrder for List.Sort; equal values compare as 0.
 */
namespace Velnotro.OverlayModel
{
	public static class ZOrder
	{
		public static int Comparison(IOverlay x, IOverlay y)
		{
			if (x.ZOrder < y.ZOrder)
				return -1;
			if (x.ZOrder > y.ZOrder)
				return 1;
			return 0;
		}
	}
}
